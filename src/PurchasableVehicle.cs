/*
 * Pairs a car object with its curved-shader materials. InstantiateVehicleIf only shows or hides
 * the existing object.
 */
using System;
using UnityEngine;

namespace Purchases
{
	[Serializable]
	public class PurchasableVehicle
	{
		public GameObject Vehicle;
		public Material[] NecessaryMaterialsOnCurvedShader;

		public void InstantiateVehicleIf(bool condition)
		{
			Vehicle.SetActive(condition);
		}
	}
}
