/*
 * Holds a shared, read-only identity rotation, which means no rotation.
 */
using UnityEngine;

public static class Constants
{
	public static readonly Quaternion RotationZero = Quaternion.identity;
}
