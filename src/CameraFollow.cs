/*
 * Awake stores this camera component in the static instace for other scripts.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public static CameraFollow instace;

	void Awake()
	{
		instace = this;
	}
}
