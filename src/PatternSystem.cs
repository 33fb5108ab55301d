using System.Collections;
using UnityEngine;

/// <summary>
/// The shop waits for the pattern loading before it shows its packs. The patterns belong to the
/// race, not to these scripts, so the loading takes one frame.
/// </summary>
public class PatternSystem : MonoBehaviour
{
	public static PatternSystem instance;

	private bool loadingComplete;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		StartCoroutine(loadPatterns());
	}

	private IEnumerator loadPatterns()
	{
		yield return null;
		loadingComplete = true;
	}

	public bool GetLoadingComplete()
	{
		return loadingComplete;
	}
}
