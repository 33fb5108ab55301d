/*
 * Checks the social buttons of SocialRewardController: which ones are shown, the link each click
 * opens through Bridge, and the coins paid through a Dialog when the player comes back to the app.
 * Host.Pause(true) then Host.Pause(false) imitates leaving and returning. Claims are read with
 * GameData.IsSocialNetworkRewardClaimed and, as the first test shows, survive Host.Launch.
 */
using LabCave;
using UnityEngine;
using Xunit;

public class SocialRewardTests : SceneTest
{
	private static SocialRewardController Rewards
	{
		get { return Object.FindObjectOfType<SocialRewardController>(); }
	}

	private static void LeaveAndReturnToTheApp()
	{
		Host.Pause(true);
		Host.Pause(false);
	}

	[Fact]
	public void ButtonsShowUnclaimedRewardsUseTheInstalledAppsLinkAndStayHiddenOnceClaimedAfterARestart()
	{
		// With the Twitter app listed as installed, the click opens the app's own link instead of
		// the web page.
		Bridge.installedPackages.Add("com.twitter.android");
		MainMenuScene.Build();
		Host.Step();
		Assert.True(Shown("FacebookButton") && Shown("TwitterButton") && Shown("GooglePlusButton"));
		Assert.Equal("200", Text("FacebookReward"));

		Rewards.OnClickTwitterButton();
		Assert.Equal("twitter://user?user_id=0000000000", Bridge.lastOpenedUrl);

		// Twitter, claimed before the restart, stays hidden; Google Plus, never clicked, is hidden
		// once the platform is IPhonePlayer.
		Host.Launch();
		Application.platform = RuntimePlatform.IPhonePlayer;
		MainMenuScene.Build();
		Host.Step();
		Assert.True(Shown("FacebookButton"));
		Assert.False(Shown("TwitterButton") || Shown("GooglePlusButton"));
		Assert.Null(Text("TwitterReward"));
	}

	[Fact]
	public void ClaimingOpensTheLinkAndGivesTheCoinsOnceOnReturnOnlyWhenOnline()
	{
		MainMenuScene.Build();
		Host.Step();

		Rewards.OnClickFacebookButton();
		Assert.Equal("https://www.facebook.com/calvonia", Bridge.lastOpenedUrl);
		// The click marks the reward claimed and hides the button at once, but the coins wait for
		// the player's return.
		Assert.False(Shown("FacebookButton"));
		Assert.True(GameData.IsSocialNetworkRewardClaimed("Facebook"));
		Assert.Equal("0", GameData.Get("Coins", "0"));

		LeaveAndReturnToTheApp();
		Dialog dialog = Object.FindObjectOfType<Dialog>();
		Assert.Equal("Thank you!|Thanks for following us. Here are your coins.|Claim", Text("Title") + "|" + Text("Text") + "|" + Text("AcceptButton"));
		Assert.False(Shown("CancelButton"));
		LeaveAndReturnToTheApp();
		// Returning a second time pays nothing more: the total is 200, not 400.
		Assert.Equal("200", GameData.Get("Coins", "0"));
		dialog.OnAcceptClicked();
		AudioSource speaker = GameObject.Find("Speaker").GetComponent<AudioSource>();
		Assert.True(speaker.isPlaying && speaker.clip.name == "BuyClick");
		Assert.True(Shown("RewardClaimedParticles") && !Shown("Dialog"));

		// Offline, the click opens the web link because no Twitter app is listed, and on return it
		// neither claims nor pays.
		Application.internetReachability = NetworkReachability.NotReachable;
		Rewards.OnClickTwitterButton();
		LeaveAndReturnToTheApp();
		Assert.Equal("https://twitter.com/calvonia", Bridge.lastOpenedUrl);
		Assert.True(Shown("TwitterButton") && !Shown("Dialog"));
		Assert.False(GameData.IsSocialNetworkRewardClaimed("Twitter"));
		Assert.Equal("200", GameData.Get("Coins", "0"));
	}
}
