/*
 * The first read of Instance loads and parses the Translations resource. Every later lookup reads
 * that cached dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's texts, read from the key=text lines of Resources/Translations.
/// </summary>
public class TranslationsManager
{
	private static TranslationsManager instance;
	private Dictionary<string, string> translations = new Dictionary<string, string>();

	public static TranslationsManager Instance
	{
		get
		{
			if (instance == null)
				instance = new TranslationsManager();
			return instance;
		}
	}

	private TranslationsManager()
	{
		TextAsset file = (TextAsset)Resources.Load("Translations");
		// The trailing '\r' of Windows line ends is removed, and each line is split at its first
		// '=' only. Lines without '=' are skipped, and a later duplicate id wins.
		foreach (string[] pair in file.text.Split('\n').Select(line => line.TrimEnd('\r').Split('=', 2)).Where(pair => pair.Length == 2))
			translations[pair[0]] = pair[1];
	}

	public string GetTranslationWithFullId(string fullId)
	{
		// An id that is not in the file throws KeyNotFoundException.
		return translations[fullId];
	}
}
