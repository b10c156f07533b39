/*
 * Lists the in-app products and buys them through StoreKitBinding, whose success and failure
 * events it hears from Awake until OnDestroy. A success credits every product whose id matches,
 * either one ExtraPoints or Points by its amount, and marks it bought in PlayerPrefs under "Bought
 * " plus its id.
 */
using UnityEngine;

public class Store : MonoBehaviour
{
	public static Store instance;
	public static int restoredTransactions;

	public CProduct[] _Products;

	#region MONO_BEHAVIOUR
	void Awake()
	{
		instance = this;
		StoreKitBinding.purchaseSuccessfulEvent += EvPurchaseSuccessful;
		StoreKitBinding.purchaseFailedEvent += EvPurchaseFailed;
	}

	void OnDestroy()
	{
		StoreKitBinding.purchaseSuccessfulEvent -= EvPurchaseSuccessful;
		StoreKitBinding.purchaseFailedEvent -= EvPurchaseFailed;
	}
	#endregion

	public int getProductsNo()
	{
		return _Products.Length;
	}

	public CProduct getProduct(int nIndex)
	{
		return _Products[nIndex];
	}

	public void BuyItem(int nIndex)
	{
		StoreKitBinding.purchaseProduct(_Products[nIndex].id, 1);
	}

	public bool isWholePackBought()
	{
		// True when every special-pack product is marked bought; with no special packs it is true
		// as well.
		foreach (CProduct product in _Products)
			if (product.specialPack && PlayerPrefs.GetInt("Bought " + product.id, 0) == 0)
				return false;
		return true;
	}

	void EvPurchaseSuccessful(string strProductID)
	{
		foreach (CProduct product in _Products)
		{
			if (product.id != strProductID)
				continue;

			// Bought extra points are granted by MainLoop.
			if (product.extraPoints)
				SaveGame.ExtraPoints += 1;
			else
				SaveGame.Points += product.amount;
			PlayerPrefs.SetInt("Bought " + product.id, 1);
		}
	}

	void EvPurchaseFailed(string strError)
	{
		Debug.Log("Store -> purchase failed: " + strError);
	}
}
