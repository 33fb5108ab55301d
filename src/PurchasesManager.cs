/*
 * Awake publishes the manager as Instance. The shop reads the serialized cars through Vehicles and
 * looks up packs by id.
 */
using System;
using UnityEngine;

namespace Purchases
{
	/// <summary>
	/// The cars and packs the shop sells.
	/// </summary>
	public class PurchasesManager : MonoBehaviour
	{
		public static PurchasesManager Instance { get; private set; }

		[SerializeField] private PurchasableVehicle[] vehicles;
		[SerializeField] private Pack[] packs;

		public PurchasableVehicle[] Vehicles
		{
			get { return vehicles; }
		}

		void Awake()
		{
			Instance = this;
		}

		public Pack GetPackWithId(string id)
		{
			// Gives null when no pack has that id. With duplicate ids, the first one wins.
			return Array.Find(packs, pack => pack.Id == id);
		}
	}
}
