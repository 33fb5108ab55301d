/*
 * Runs the main menu as a host would. It resets the app and starts from an empty save folder on a
 * 1280x800 screen with Facebook installed. It then builds the scene and steps four seconds of
 * frames. Finally it drives the banner, a starter-pack purchase, the Facebook reward, the intro
 * and an Instagram share, printing each result.
 */
using System;
using System.IO;
using LabCave;
using UnityEngine;

/// <summary>
/// Does the host's part: loads the main menu, just installed, on a Nexus 7 with the Facebook app, runs
/// its frames, passes on what the player and the phone do, and prints what the scripts did.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host.Launch();
		// The path must be set and cleared before anything reads GameData, which loads its file
		// only once, on first use.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "MainMenuExample");
		if (Directory.Exists(Application.persistentDataPath))
			Directory.Delete(Application.persistentDataPath, true);
		// 1280x800 equals the Nexus7 entry, so GUIResolution.GetDevice picks it at distance 0.
		Screen.width = 1280;
		Screen.height = 800;
		Bridge.installedPackages.Add("com.facebook.katana");
		MainMenuScene.Build();
		Host.Run(4);

		Transform car = GameObject.Find("Car0").transform;
		Console.WriteLine("Car0 at " + car.position + ", camera at " + CameraFollow.instace.transform.position + ", bills at " + GameObject.Find("BillParticles").transform.position);
		Console.WriteLine("Headlights on: " + (GameObject.Find("Car0HeadLights") != null) + ", police lights on: " + (GameObject.Find("Car0PoliceLights") != null));
		GameObject banner = GameObject.Find("ShopBoostBanner");
		// Turning the banner off and on again sends OnDisable and then OnEnable to its behaviours.
		banner.SetActive(false);
		banner.SetActive(true);
		Console.WriteLine("Banner: starter pack " + Text("starterPackPrice") + " (coins " + Text("starterPackCoinsAmount") + "), shown: " + (GameObject.Find("StarterPack") != null));
		UnityEngine.Object.FindObjectOfType<ShopBoostBannerController>().OnStarterPackClicked();
		// Bridge's store answers unpaid unless storePays is set, so ShopCharacter leaves the
		// starter pack locked.
		Console.WriteLine("Bought the starter pack; the store answered unpaid, starter pack unlocked: " + ShopCharacter.Instance.IsStarterPackUnlocked());

		UnityEngine.Object.FindObjectOfType<SocialRewardController>().OnClickFacebookButton();
		// Pausing and resuming sends OnApplicationPause. On the resume, AppEventHandler raises
		// OnApplicationDidBecameActive.
		Host.Pause(true);
		Host.Pause(false);
		Dialog dialog = UnityEngine.Object.FindObjectOfType<Dialog>();
		Console.WriteLine("Dialog: " + Text("Title") + " / " + Text("Text") + " / [" + Text("AcceptButton") + "]");
		dialog.OnAcceptClicked();
		Console.WriteLine("Coins: " + GameData.Get("Coins", "0") + ", Facebook button shown: " + (GameObject.Find("FacebookButton") != null));

		MainMenuSceneController.Instance.StartAnimation();
		Console.WriteLine("Intro: camera plays Ini: " + CameraFollow.instace.GetComponent<Animation>().IsPlaying("Ini"));

		Texture2D picture = new Texture2D(2, 2);
		picture.SetPixel(0, 0, new Color(1, 0, 0));
		AndroidInstagramManager.OnPostingCompleteAction += result => Console.WriteLine("Instagram: " + result);
		AndroidInstagramManager.Instance.Share(picture, "My new car");
		Console.WriteLine("Background shows " + UnityEngine.Object.FindObjectOfType<UITexture>().mainTexture.name);
		Console.WriteLine(AppEventHandlerData.Instance.GameName + " " + AppEventHandlerData.Instance.BundleVersion);
	}

	/// <summary>
	/// Find sees only active objects, so a hidden or missing label makes this throw
	/// NullReferenceException.
	/// </summary>
	private static string Text(string labelName)
	{
		return GameObject.Find(labelName).GetComponent<UILabel>().text;
	}
}
