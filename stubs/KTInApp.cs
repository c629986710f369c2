// Stand-in for the app store's billing plug-in (KTInApp). There is no store here and nothing is paid for:
// no purchase succeeds unless the store's own callback reaches this object, which only a test sends.
using System;
using UnityEngine;

public class KTInApp : MonoBehaviour
{
	public event Action<string> KTPurchaseSuccessful, KTPurchaseFailed, KTRestorePurchaseSuccessful, KTRestorePurchaseFailed;
	static KTInApp instance;

	void Awake ()
	{
		instance = this;
	}

	public static KTInApp SharedController ()
	{
		return instance;
	}

	// There is no store to load the products from.
	public void InitializeInApps (string[] productIds, string[] productNames, bool consumable, bool restore)
	{
	}

	// The store's callbacks (sent to this object by the device's store).
	void PurchaseSucceeded (string productId)
	{
		if (KTPurchaseSuccessful != null)
			KTPurchaseSuccessful (productId);
	}

	void PurchaseFailed (string error)
	{
		if (KTPurchaseFailed != null)
			KTPurchaseFailed (error);
	}
}
