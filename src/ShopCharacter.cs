/*
 * A caller sets buying before a purchase. onPurchaseFinished unlocks and saves the starter pack
 * only for a paid answer on a starter-pack id while buying is set, and then clears buying in every
 * case.
 */
using UnityEngine;

/// <summary>
/// The player's shop state: the selected car, the coins and the starter pack, kept in GameData.
/// </summary>
public class ShopCharacter : MonoBehaviour
{
	private static ShopCharacter instance;
	public static ShopCharacter Instance
	{
		get { return instance; }
	}

	[SerializeField] private int selectedCar;
	public bool buying;

	void Awake()
	{
		instance = this;
		LabCave.Bridge.OnPurchaseFinished += onPurchaseFinished;
	}

	public int GetSelectedCar()
	{
		return selectedCar;
	}

	public bool IsStarterPackUnlocked()
	{
		return GameData.Get("StarterPackUnlocked", "False") == "True";
	}

	public void AddCoins(int amount, string source)
	{
		Debug.Log("Coins +" + amount + " (" + source + ")");
		// A missing Coins key counts as 0, so adding 1000 saves Coins=1000. A non-numeric value
		// throws FormatException.
		GameData.Set("Coins", int.Parse(GameData.Get("Coins", "0")) + amount);
		GameData.SaveToDisk();
	}

	private void onPurchaseFinished(string productId, bool succeeded)
	{
		if (buying && succeeded && (productId == "com.calvonia.minecarsfree.packstarter" || productId == "com.calvonia.minecarsfree.starterpackshop"))
		{
			GameData.Set("StarterPackUnlocked", true);
			GameData.SaveToDisk();
		}
		buying = false;
	}
}
