/*
 * Checks three app-level services: Instagram sharing through AndroidInstagramManager, whose image
 * and caption are read back from AN_SocialSharingProxy and whose answers reach subscribers of
 * OnPostingCompleteAction; the background that GUITextureResolution picks for a screen size; and
 * the AppEventHandlerData settings singleton. Each test gets a fresh launch from SceneTest, and
 * the sharing test undoes its static changes in a finally block because the engine's state is
 * shared by every test.
 */
using System;
using System.Collections.Generic;
using BigGustave;
using UnityEngine;
using Xunit;

public class AppTests : SceneTest
{
	[Fact]
	public void InstagramSharingHandsThePhoneThePngAndReportsItsAnswer()
	{
		List<InstagramPostResult> results = new List<InstagramPostResult>();
		// Keeping the delegate in a variable lets the finally block remove the same instance, so
		// later tests do not fill this list.
		Action<InstagramPostResult> report = results.Add;
		AndroidInstagramManager.OnPostingCompleteAction += report;
		Texture2D texture = new Texture2D(2, 2);
		texture.SetPixel(1, 0, new Color(0, 0, 1));
		try
		{
			AndroidInstagramManager.Instance.Share(texture, "My car");
			// Unity counts rows from the bottom, so the blue pixel set at (1, 0) of the 2×2
			// texture lands on PNG row 2 - 1 - 0 = 1, and the unset pixel beside it stays
			// transparent black.
			Png png = Png.Open(Convert.FromBase64String(AN_SocialSharingProxy.lastImageBase64));
			Assert.Equal(new Pixel(0, 0, 255, 255, false), png.GetPixel(1, 1));
			Assert.Equal(new Pixel(0, 0, 0, 0, false), png.GetPixel(1, 0));
			Assert.Equal("My car", AN_SocialSharingProxy.lastCaption);

			AN_SocialSharingProxy.instagramInstalled = true;
			AndroidInstagramManager.Instance.Share(texture);
			Assert.Equal(string.Empty, AN_SocialSharingProxy.lastCaption);
			GameObject.Find("AndroidInstagramManager").SendMessage("OnPostFailed", "2");
			GameObject.Find("AndroidInstagramManager").SendMessage("OnPostFailed", "7");
			// Each share reports once, not installed before instagramInstalled is set and OK after
			// it, so the last two entries come from the messages: "2" is expected as
			// INTERNAL_EXCEPTION and "7" as NO_APPLICATION_INSTALLED.
			Assert.Equal(new[] { InstagramPostResult.NO_APPLICATION_INSTALLED, InstagramPostResult.RESULT_OK,
				InstagramPostResult.INTERNAL_EXCEPTION, InstagramPostResult.NO_APPLICATION_INSTALLED }, results);
		}
		finally
		{
			AndroidInstagramManager.OnPostingCompleteAction -= report;
			AN_SocialSharingProxy.instagramInstalled = false;
		}
	}

	[Fact]
	public void DeviceTextureShowsTheIphoneImageOnlyOnIphoneScreens()
	{
		Screen.width = 960;
		Screen.height = 640;
		MainMenuScene.Build();
		Host.Step();
		GUITextureResolution background = UnityEngine.Object.FindObjectOfType<GUITextureResolution>();
		UITexture texture = background.GetComponent<UITexture>();
		// 960×640 (1.5:1) and 1100×620 (about 1.77:1) both give the iphone image, while 2048×1536
		// (4:3) gives the ipad one.
		Assert.Equal("iphone", texture.mainTexture.name);

		Screen.width = 1100;
		Screen.height = 620;
		// Refresh reads Screen again, so the component's choice can be checked without rebuilding
		// the scene.
		background.Refresh();
		Assert.Equal("iphone", texture.mainTexture.name);

		Screen.width = 2048;
		Screen.height = 1536;
		background.Refresh();
		Assert.Equal("ipad", texture.mainTexture.name);
	}

	[Fact]
	public void AppSettingsAreMadeOnceWithTheirDefaultsAndReportTheAndroidValues()
	{
		AppEventHandlerData settings = AppEventHandlerData.Instance;
		// The settings are made on first use and then shared, so a second Instance read gives the
		// same object.
		Assert.Same(settings, AppEventHandlerData.Instance);
		Assert.Equal(AppEventHandlerData.Account.Wellanor, settings.account);
		Assert.Equal("Car Speed Racing 2.11.2 com.wellanorgames.MineCars Wellanor Games", string.Join(" ", settings.GameName, settings.BundleVersion, settings.BundleId, settings.CompanyName));
	}
}
