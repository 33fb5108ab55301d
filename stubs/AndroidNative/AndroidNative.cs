// Stand-in for the Android Native plugin: its singleton base, the phone's side of Instagram sharing
// and the result codes. The phone answers at once, by a message as the native plugin does.
using UnityEngine;

namespace SA.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		public static T Instance
		{
			get { return FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>(); }
		}
	}
}

public enum InstagramPostResult { RESULT_OK, NO_APPLICATION_INSTALLED, INTERNAL_EXCEPTION }

public static class AN_SocialSharingProxy
{
	/// <summary>Whether Instagram is installed on the phone; the host turns it on.</summary>
	public static bool instagramInstalled;
	public static string lastImageBase64, lastCaption;

	public static void InstagramPostImage(string imageBase64, string caption)
	{
		lastImageBase64 = imageBase64;
		lastCaption = caption;
		GameObject manager = GameObject.Find("AndroidInstagramManager");
		if (instagramInstalled)
			manager.SendMessage("OnPostSuccess", null);
		else
			manager.SendMessage("OnPostFailed", "1");
	}
}
