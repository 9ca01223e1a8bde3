// Stands in for the ANDROID_InAppBilling native plug-in: a plain stand-in, not rebuilt. It answers
// unpaid: as the native side does, it reports by a message to the InAppManager object, and the
// purchase arrives as cancelled. Only a test's own ApproveNextPurchase() lets one through.
using UnityEngine;

public static class ANDROID_InAppBilling
{
	public static string tag;
	public static string lastPurchase;
	static bool approveNext;

	public static void init()
	{
		Debug.Log("InAppBilling: init");
	}

	// Called by a test only.
	public static void ApproveNextPurchase()
	{
		approveNext = true;
	}

	public static void purchase(string productId)
	{
		lastPurchase = productId;
		string handler = approveNext ? "TransactionPurchased" : "TransactionCancelled";
		approveNext = false;
		Debug.Log("InAppBilling: " + productId + " -> " + handler);
		GameObject listener = GameObject.Find("InAppManager");
		if (listener != null)
			listener.SendMessage(handler, productId);
	}
}
