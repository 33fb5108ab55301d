/*
 * Every saved value is kept as a string in one dictionary, which Values fills from the file on
 * first use. Set changes only memory until SaveToDisk rewrites the whole file. Reset runs at each
 * launch and drops the cache, so the next read reloads the file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's saved values, as key=value lines of a file under Application.persistentDataPath.
/// The file is read on first use and written by SaveToDisk.
/// </summary>
public static class GameData
{
	private static Dictionary<string, string> values;

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "GameData.txt"); }
	}

	private static Dictionary<string, string> Values
	{
		get
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
				{
					// Each line is split at its first '=' only, so "a=b=c" stores "b=c" under "a".
					// Lines without '=' are skipped, and a later duplicate key wins.
					foreach (string[] pair in File.ReadAllLines(FilePath).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2))
						values[pair[0]] = pair[1];
				}
			}
			return values;
		}
	}

	[RuntimeInitializeOnLoadMethod]
	private static void Reset()
	{
		values = null;
	}

	public static string Get(string key, string defaultValue)
	{
		string value;
		return Values.TryGetValue(key, out value) ? value : defaultValue;
	}

	public static void Set(string key, object value)
	{
		// bool.ToString gives "True" or "False", which the == "True" checks rely on. A null value
		// throws.
		Values[key] = value.ToString();
	}

	public static void SocialNetworkRewardClaimed(string socialNetworkName, bool claimed)
	{
		Set("SocialReward." + socialNetworkName, claimed);
	}

	public static bool IsSocialNetworkRewardClaimed(string socialNetworkName)
	{
		return Get("SocialReward." + socialNetworkName, "False") == "True";
	}

	public static void SaveToDisk()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllLines(FilePath, Values.Select(v => v.Key + "=" + v.Value));
	}
}
