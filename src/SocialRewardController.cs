/*
 * Grants a one-time coin reward for visiting each social network. Start builds the per-network
 * info, takes the button and label maps from the GUI controller, and shows a button only for
 * networks whose reward is not yet claimed. It also asks the bridge whether each network's app is
 * installed; replies arrive through checkPackageInstalled. A click opens the network's URL. If the
 * device is online, the reward is marked claimed and saved, and a thanks dialog plus coins follow
 * when the application becomes active again. The keys "Facebook", "Twitter" and "GooglePlus" must
 * match the keys of the GUI maps and of the saved claim data.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialRewardController : MonoBehaviour
{
	/// <summary>
	/// The same amount is written on the unclaimed labels and added to the player's coins on
	/// return.
	/// </summary>
	[SerializeField] private	int 					coinsReward = 200;
	[SerializeField] private	GameObject				rewardClaimedParticles;

	private	Dictionary <string, SocialNetworkInfo>		socialNetworkDictionary;
	private	Dictionary<string, UILabel>					socialNetworkLabelRewards;
	private	Dictionary<string, GameObject>				socialNetworkButtons;

	private static string	facebookPackageId = "com.facebook.katana";
	private static string	twitterPackageId  = "com.twitter.android";
	private static string	googlePlusPackageId = "com.google.android.apps.plus";

	private static string	facebookURLOrPkg	= "https://www.facebook.com/calvonia";
	private static string	twitterURLOrPkg		= "https://twitter.com/calvonia";
	private static string	twitterURLUser		= "twitter://user?user_id=0000000000";
	private static string	googlePlusURLOrPkg	= "https://plus.google.com/000000000000000000000/posts";

	private static string	facebookPackageUrl	= "fb://facewebmodal/f?href=https://www.facebook.com/calvonia";


	void Start()
	{
		rewardClaimedParticles.SetActive(false);
		initSocialNetworkDictionary();
		getGuiObjectsReferences();
		enableSocialNetworksButtons();
	}

	private void enableSocialNetworksButtons()
	{
		LabCave.Bridge.addEventListener("PACKAGE_INSTALLED");
		// The listener is registered before the loop below requests any install checks.
		LabCave.Bridge.OnPackageInstalled+=checkPackageInstalled;
		foreach (string socialNetwork in socialNetworkDictionary.Keys)
		{
			// Off Android the Google Plus button is simply hidden: it gets no reward label and no
			// install check.
			if(socialNetwork=="GooglePlus" && Application.platform != RuntimePlatform.Android)
			{
				socialNetworkButtons["GooglePlus"].SetActive(false);
			}
			else
			{
				initGuiFor(socialNetwork);
			}
		}
	}

	private void checkPackageInstalled(string packageId, bool result)
	{
		foreach (string socialNetwork in socialNetworkDictionary.Keys)
		{
			// An entry is notified only when its package id matches and the result is positive;
			// every matching entry is notified.
			if(socialNetworkDictionary[socialNetwork].PackageId==packageId && result)
			{
				socialNetworkDictionary[socialNetwork].PackageIsInstalled();
			}
		}
	}

	private void disableButtonOf(string socialNetworkName)
	{	
		socialNetworkButtons[socialNetworkName].SetActive(false);
		// The claim is saved at once, before the player returns and before any coins are added.
		GameData.SocialNetworkRewardClaimed(socialNetworkName, true);
		GameData.SaveToDisk();
	}

	//botones onclick
	public void OnClickFacebookButton()
	{
		onClickSocialNetwork("Facebook");
	}

	public void OnClickTwitterButton()
	{
		onClickSocialNetwork("Twitter");
	}

	public void OnClickGoogleButton()
	{
		onClickSocialNetwork("GooglePlus");
	}

	private void onClickSocialNetwork(string socialNetworkName)
	{	
		Debug.Log(socialNetworkDictionary[socialNetworkName].Url);
		LabCave.Bridge.openUrl(socialNetworkDictionary[socialNetworkName].Url);

		// When offline the URL is still opened, but nothing is claimed and the button stays
		// visible.
		if (deviceHasInternetConnection)
		{
			disableButtonOf(socialNetworkName);
			rewardClaimedParticles.SetActive(false);	
			// The handler is added once per claim and removes itself when it runs.
			AppEventHandler.Instance.OnApplicationDidBecameActive+=onPlayerReturnedFromSocialNetwork;
		}
	}

	private void onPlayerReturnedFromSocialNetwork()
	{
		TranslationsManager translations 	= TranslationsManager.Instance;

		// The dialog gets a title, a thanks message and a claim button; string.Empty is passed for
		// its last text.
		Dialog dialog = Dialog.Create(translations.GetTranslationWithFullId("TEXTOS/SOCIAL_REWARD_TITLE"), translations.GetTranslationWithFullId("TEXTOS/SOCIAL_REWARD_THANKS"), translations.GetTranslationWithFullId("TEXTOS/SOCIAL_REWARD_CLAIM_BUTTON"), string.Empty);

		dialog.OnComplete += onSocialRewardClaimed;
		AppEventHandler.Instance.OnApplicationDidBecameActive-=onPlayerReturnedFromSocialNetwork;
		// Coins are added as soon as the dialog is created, not when it is accepted;
		// onSocialRewardClaimed only plays the sound and shows the particles.
		ShopCharacter.Instance.AddCoins(coinsReward, "SocialReward");
	}

	private void onSocialRewardClaimed(bool dialogAccepted)
	{
		SoundManager.Instance.Play("BuyClick");
		rewardClaimedParticles.SetActive(true);
	}

	private bool deviceHasInternetConnection
	{
		get
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
	}

	private void getGuiObjectsReferences()
	{
		socialNetworkButtons 		= GUIController.instance.GetSocialButtons();
		socialNetworkLabelRewards 	= GUIController.instance.GetSocialRewardLabels();
	}

	private void initGuiFor(string socialNetworkName)
	{
		bool socialRewardClaimed = GameData.IsSocialNetworkRewardClaimed(socialNetworkName);

		// Only unclaimed networks get their reward label and an install check.
		if(!socialRewardClaimed)
		{
			socialNetworkLabelRewards[socialNetworkName].text = coinsReward.ToString();
			LabCave.Bridge.CheckIsPackageInstalled(socialNetworkDictionary[socialNetworkName].PackageName);
		}
		
		socialNetworkButtons[socialNetworkName].SetActive(!socialRewardClaimed);
	}

	private void initSocialNetworkDictionary()
	{
		socialNetworkDictionary = new Dictionary<string, SocialNetworkInfo>();
		// Each entry passes its package id in both the second and third positions. The last
		// argument is an app-scheme URL for Facebook and Twitter, and the same web URL again for
		// Google Plus.
		socialNetworkDictionary.Add("Facebook",		new SocialNetworkInfo(facebookURLOrPkg,		facebookPackageId,	facebookPackageId,	facebookPackageUrl));
		socialNetworkDictionary.Add("Twitter",		new SocialNetworkInfo(twitterURLOrPkg,		twitterPackageId,	twitterPackageId,	twitterURLUser));
		socialNetworkDictionary.Add("GooglePlus",	new SocialNetworkInfo(googlePlusURLOrPkg,	googlePlusPackageId,googlePlusPackageId,googlePlusURLOrPkg));
	}
}
