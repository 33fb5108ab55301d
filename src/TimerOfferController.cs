using System;
using UnityEngine;

/// <summary>
/// A limited offer that runs for offerDurationSeconds from the moment it first started, on the
/// real clock. That moment is kept in GameData.
/// </summary>
public class TimerOfferController : MonoBehaviour
{
	private const string offerKey = "StarterLimitedOfferStart";
	[SerializeField] private double offerDurationSeconds = 172800;

	public bool OfferHasExpired()
	{
		string start = GameData.Get(offerKey, null);
		if (start == null)
		{
			start = DateTime.UtcNow.Ticks.ToString();
			GameData.Set(offerKey, start);
			GameData.SaveToDisk();
		}
		return DateTime.UtcNow - new DateTime(long.Parse(start)) >= TimeSpan.FromSeconds(offerDurationSeconds);
	}
}
