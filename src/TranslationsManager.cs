using System.Collections.Generic;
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
		foreach (string line in file.text.Split('\n'))
		{
			int separator = line.IndexOf('=');
			if (separator > 0)
				translations[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r');
		}
	}

	public string GetTranslationWithFullId(string fullId)
	{
		return translations[fullId];
	}
}
