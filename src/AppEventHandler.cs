using System;
using UnityEngine;

/// <summary>
/// Hands on the app's events: the store's purchase answers and the app becoming active again.
/// </summary>
public class AppEventHandler : MonoBehaviour
{
	public delegate void TransactionCompleteEventHandler(bool succeeded);

	public static AppEventHandler Instance { get; private set; }

	public event TransactionCompleteEventHandler OnTransactionFinished;
	public event Action OnApplicationDidBecameActive;

	void Awake()
	{
		Instance = this;
		LabCave.Bridge.addEventListener("PURCHASE_FINISHED");
		LabCave.Bridge.OnPurchaseFinished += onPurchaseFinished;
	}

	private void onPurchaseFinished(string productId, bool succeeded)
	{
		if (OnTransactionFinished != null)
			OnTransactionFinished(succeeded);
	}

	void OnApplicationPause(bool paused)
	{
		if (!paused && OnApplicationDidBecameActive != null)
			OnApplicationDidBecameActive();
	}
}
