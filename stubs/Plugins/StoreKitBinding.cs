// Stand-in for the billing service the store buys through: every purchase is answered unpaid. Only a
// test's own call to answerPaidForTest makes it answer paid. Not the service.
using UnityEngine;

public static class StoreKitBinding
{
	public static event System.Action<string> purchaseSuccessfulEvent;
	public static event System.Action<string> purchaseFailedEvent;

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		Debug.Log("Billing asked for " + productIdentifier);
		if (s_bPaid)
		{
			if (purchaseSuccessfulEvent != null)
				purchaseSuccessfulEvent(productIdentifier);
		}
		else if (purchaseFailedEvent != null)
			purchaseFailedEvent("Unpaid: " + productIdentifier);
	}

	public static void answerPaidForTest(bool bPaid)
	{
		s_bPaid = bPaid;
	}

	static bool s_bPaid;
}
