// Stand-in for LabCave's native bridge to the app store and the phone. The host fills the phone's
// installed apps and the store's prices; the store answers unpaid unless a test has set it to pay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LabCave
{
	public static class Bridge
	{
		public static readonly HashSet<string> installedPackages = new HashSet<string>();
		public static readonly Dictionary<string, string> productPrices = new Dictionary<string, string>();
		public static string lastOpenedUrl;
		internal static bool storePays;
		private static readonly HashSet<string> listeners = new HashSet<string>();

		public static event Action<string, bool> OnPackageInstalled;
		public static event Action<string, bool> OnPurchaseFinished;

		[RuntimeInitializeOnLoadMethod]
		private static void Reset()
		{
			installedPackages.Clear();
			productPrices.Clear();
			listeners.Clear();
			lastOpenedUrl = null;
			storePays = false;
			OnPackageInstalled = null;
			OnPurchaseFinished = null;
		}

		public static void addEventListener(string eventName) { listeners.Add(eventName); }

		public static void CheckIsPackageInstalled(string packageName)
		{
			if (listeners.Contains("PACKAGE_INSTALLED"))
				OnPackageInstalled?.Invoke(packageName, installedPackages.Contains(packageName));
		}

		public static void openUrl(string url) { lastOpenedUrl = url; }

		public static string getProductLocalizedPrice(string productId) { return productPrices[productId]; }

		public static void buyProduct(string productId)
		{
			if (listeners.Contains("PURCHASE_FINISHED"))
				OnPurchaseFinished?.Invoke(productId, storePays);
		}
	}
}
