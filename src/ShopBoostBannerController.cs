/*
 * Fills a shop banner with either the starter pack or the boost pack, showing localized prices and
 * item amounts, and starts the purchase when a pack is clicked. On enable, once pattern loading is
 * complete, the starter pack is shown until it is unlocked and the boost pack after that. Then the
 * price labels and both packs' amount labels are filled. A click subscribes to the
 * transaction-finished event before the purchase is requested, and that handler unsubscribes
 * itself.
 */
using UnityEngine;
using Purchases;

public class ShopBoostBannerController : MonoBehaviour {

	[SerializeField] private UILabel starterPackPrice = null;
	[SerializeField] private UILabel boostPackPrice = null;

	[SerializeField] private UILabel starterPackImpulsesAmount = null;
	[SerializeField] private UILabel starterPackShieldsAmount = null;
	[SerializeField] private UILabel starterPackMultipliersAmount = null;
	[SerializeField] private UILabel starterPackCoinsAmount = null;
	[SerializeField] private UILabel starterPackBucksAmount = null;

	
	[SerializeField] private UILabel boostPackImpulsesAmount = null;
	[SerializeField] private UILabel boostPackShieldsAmount = null;
	[SerializeField] private UILabel boostPackMultipliersAmount = null;
	[SerializeField] private UILabel boostPackCoinsAmount = null;
	[SerializeField] private UILabel boostPackBucksAmount = null;

	[SerializeField] private GameObject starterPack = null;
	[SerializeField] private GameObject boostPack = null;
	
	[SerializeField] private TimerOfferController starterLimitedOfferController;

	void OnEnable()
	{
		// The null check keeps this safe before the pattern system exists; until loading completes
		// nothing is toggled or filled, so the labels keep whatever text they had.
		if (PatternSystem.instance != null && PatternSystem.instance.GetLoadingComplete()) 
		{
			starterPack.SetActive(!ShopCharacter.Instance.IsStarterPackUnlocked());
			boostPack.SetActive(ShopCharacter.Instance.IsStarterPackUnlocked());

			setPrices();
			setStarterPackAmounts();
			setBoostPackAmounts();
		}
	}

	private void setPrices()
	{
		// Which starter-pack product is priced depends on the limited offer: the shop product once
		// it has expired, and the offer product while it runs. OnStarterPackClicked makes the same
		// choice, so the price shown matches what is bought.
		starterPackPrice.text = LabCave.Bridge.getProductLocalizedPrice(starterLimitedOfferController.OfferHasExpired() ? "com.calvonia.minecarsfree.starterpackshop" : "com.calvonia.minecarsfree.packstarter");
		boostPackPrice.text = LabCave.Bridge.getProductLocalizedPrice("com.calvonia.minecarsfree.boostpack");
	}

	void setStarterPackAmounts()
	{
		// The amounts are read from the shop starter-pack entry whether or not the limited offer
		// is running.
		Pack pack = PurchasesManager.Instance.GetPackWithId("com.calvonia.minecarsfree.starterpackshop");

		// Each label shows "X" followed by the count, so an amount of 3 reads "X3".
		starterPackImpulsesAmount.text = "X" + pack.ImpulsesAmount;
		starterPackShieldsAmount.text = "X" + pack.ShieldsAmount;
		starterPackMultipliersAmount.text = "X" + pack.MultipliersAmount;
		starterPackBucksAmount.text = "X" + pack.BucksAmount;
		starterPackCoinsAmount.text = "X" + pack.CoinsAmount;
	}

	void setBoostPackAmounts()
	{
		Pack pack = PurchasesManager.Instance.GetPackWithId("com.calvonia.minecarsfree.boostpack");
		
		boostPackImpulsesAmount.text = "X" + pack.ImpulsesAmount;
		boostPackShieldsAmount.text = "X" + pack.ShieldsAmount;
		boostPackMultipliersAmount.text = "X" + pack.MultipliersAmount;
		boostPackBucksAmount.text = "X" + pack.BucksAmount;
		boostPackCoinsAmount.text = "X" + pack.CoinsAmount;
	}
	

	public void OnStarterPackClicked()
	{
		buyPack(starterLimitedOfferController.OfferHasExpired() ? "com.calvonia.minecarsfree.starterpackshop" : "com.calvonia.minecarsfree.packstarter");
	}

	public void OnBoostPackClicked()
	{
		buyPack("com.calvonia.minecarsfree.boostpack");
	}

	private void buyPack(string packId)
	{
		// The handler is added for each purchase, and onTransactionFinished removes it.
		AppEventHandler.Instance.OnTransactionFinished += onTransactionFinished;
		
		if (PatternSystem.instance.GetLoadingComplete()) 
		{
			// The buying flag is set only when the purchase request is actually sent.
			ShopCharacter.Instance.buying = true;
			LabCave.Bridge.buyProduct(packId);
		}
	}

	void onTransactionFinished (bool succeded)
	{
		// The banner switches only after a successful purchase made while the starter pack is
		// showing. A failed purchase, or a boost-pack purchase, leaves the panels unchanged.
		if(succeded && starterPack.activeSelf)
		{
			starterPack.SetActive(false);
			boostPack.SetActive(true);
		}

		// The handler is removed whether or not the purchase succeeded.
		AppEventHandler.Instance.OnTransactionFinished -= onTransactionFinished;
	}
}
