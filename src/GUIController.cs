/*
 * Awake stores the controller in instance. Both getters build a new dictionary keyed by network
 * name, pairing entry i of the serialized array with socialNetworks[i].
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIController : MonoBehaviour
{
	public static GUIController instance;

	private static readonly string[] socialNetworks = { "Facebook", "Twitter", "GooglePlus" };

	// In the order of socialNetworks.
	[SerializeField] private GameObject[] socialButtons;
	[SerializeField] private UILabel[] socialRewardLabels;

	void Awake()
	{
		instance = this;
	}

	public Dictionary<string, GameObject> GetSocialButtons()
	{
		return bySocialNetwork(socialButtons);
	}

	public Dictionary<string, UILabel> GetSocialRewardLabels()
	{
		return bySocialNetwork(socialRewardLabels);
	}

	private static Dictionary<string, T> bySocialNetwork<T>(T[] items)
	{
		Dictionary<string, T> dictionary = new Dictionary<string, T>();
		// An array shorter than three throws IndexOutOfRangeException, and entries past the third
		// are left out.
		for (int i = 0; i < socialNetworks.Length; i++)
			dictionary.Add(socialNetworks[i], items[i]);
		return dictionary;
	}
}
