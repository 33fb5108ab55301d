/*
 * Checks the shop banner, ShopBoostBannerController, against Bridge: the starter and boost pack
 * prices and contents it shows, the timed offer that TimerOfferController ends, and which product
 * a click buys. Purchases answer through Bridge.OnPurchaseFinished, which the constructor hooks
 * before building the scene, so the test sees the product id and ShopCharacter's buying flag at
 * the moment of the answer; Bridge.storePays decides whether the store takes the money.
 */
using LabCave;
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
	private string bought;
	private bool buyingWhenAnswered;

	public ShopTests()
	{
		// Heard before the scene's own listeners, while ShopCharacter is still buying.
		Bridge.OnPurchaseFinished += (productId, paid) =>
		{
			bought = productId;
			buyingWhenAnswered = ShopCharacter.Instance.buying;
		};
		MainMenuScene.Build();
	}

	private static ShopBoostBannerController Banner
	{
		get { return Object.FindObjectOfType<ShopBoostBannerController>(); }
	}

	private static void OpenShop()
	{
		// Turning the banner off and on makes it refresh as when the player opens the shop,
		// picking up any change to the offer.
		GameObject banner = Banner.gameObject;
		banner.SetActive(false);
		banner.SetActive(true);
	}

	private static void ExpireOffer()
	{
		// A duration of zero seconds ends the timed offer, so the banner falls back to the
		// full-price starter pack.
		Host.Set(Object.FindObjectOfType<TimerOfferController>(), "offerDurationSeconds", 0.0);
	}

	[Fact]
	public void BannerShowsTheLockedStarterPackWithStorePricesOnceThePatternsAreLoaded()
	{
		// The price label is still empty before the first frame, while the store patterns are not
		// yet loaded.
		Assert.Null(Text("starterPackPrice"));
		Host.Step();
		OpenShop();

		Assert.True(Shown("StarterPack"));
		Assert.False(Shown("BoostPack"));
		Assert.Equal("0,99 €", Text("starterPackPrice"));
		Assert.Equal("2,99 €", Text("boostPackPrice"));
		Assert.Equal("X5 X3 X3 X20 X2000", string.Join(" ", Text("starterPackImpulsesAmount"), Text("starterPackShieldsAmount"),
			Text("starterPackMultipliersAmount"), Text("starterPackBucksAmount"), Text("starterPackCoinsAmount")));
		Assert.Equal("X10 X5 X5 X0 X500", string.Join(" ", Text("boostPackImpulsesAmount"), Text("boostPackShieldsAmount"),
			Text("boostPackMultipliersAmount"), Text("boostPackBucksAmount"), Text("boostPackCoinsAmount")));

		ExpireOffer();
		OpenShop();
		Assert.Equal("1,99 €", Text("starterPackPrice"));
	}

	[Fact]
	public void BuyingTheStarterPackUnlocksItOnlyWhenTheStorePaysAndKeepsItUnlockedAfterARestart()
	{
		Host.Step();
		OpenShop();

		// The store does not pay by default, so the click answers at once, clears buying
		// afterwards and leaves the pack locked.
		Banner.OnStarterPackClicked();
		Assert.Equal(MainMenuScene.StarterPack, bought);
		Assert.True(buyingWhenAnswered);
		Assert.False(ShopCharacter.Instance.buying);
		Banner.OnBoostPackClicked();
		Assert.Equal(MainMenuScene.BoostPack, bought);
		Assert.True(Shown("StarterPack") && !ShopCharacter.Instance.IsStarterPackUnlocked());

		Bridge.storePays = true;
		// Bought elsewhere: the banner's handler is gone after each answer, and nothing was buying.
		Bridge.buyProduct(MainMenuScene.StarterPack);
		Assert.True(Shown("StarterPack") && !ShopCharacter.Instance.IsStarterPackUnlocked());

		ExpireOffer();
		Banner.OnStarterPackClicked();
		// Once the offer has ended, the click buys the shop's own starter pack product, and with
		// the store paying the banner switches to the boost pack.
		Assert.Equal(MainMenuScene.StarterPackShop, bought);
		Assert.True(Shown("BoostPack") && !Shown("StarterPack"));

		// Launching again keeps persistentDataPath, so the restarted app reads the saved unlock.
		Host.Launch();
		MainMenuScene.Build();
		Host.Step();
		OpenShop();
		Assert.True(Shown("BoostPack") && !Shown("StarterPack"));
	}

	[Fact]
	public void PackPanelShowsTheAmountsOfItsSetLabelsAndReadsNothingWithoutShopCharacter()
	{
		Assert.Equal("x10 x5 x5 x500", string.Join(" ", Text("impulses"), Text("multipliers"), Text("shields"), Text("coins")));

		Host.Launch();
		// A PackPanel added with nothing else in the scene has no ShopCharacter to read, so its
		// labels stay empty.
		MainMenuScene.Add<SetPackAmounts>("PackPanel", "packId", MainMenuScene.BoostPack);
		Assert.Null(Text("impulses"));
	}
}
