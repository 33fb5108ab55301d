using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run of the app on an iPad, online, with no saved data.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "MainMenuTests", Guid.NewGuid().ToString());
		Application.platform = RuntimePlatform.Android;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Screen.width = 1024;
		Screen.height = 768;
		Host.Launch();
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static string Text(string labelName)
	{
		return GameObject.Find(labelName).GetComponent<UILabel>().text;
	}
}
