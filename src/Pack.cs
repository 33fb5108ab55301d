/*
 * Holds a shop pack's id and how many of each item it grants.
 */
using System;

namespace Purchases
{
	[Serializable]
	public class Pack
	{
		public string Id;
		public int ImpulsesAmount;
		public int MultipliersAmount;
		public int ShieldsAmount;
		public int BucksAmount;
		public int CoinsAmount;
	}
}
