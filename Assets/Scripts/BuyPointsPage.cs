/*
 * Drives an in-app purchase page: a selector lists a Tapjoy offer slot followed by purchasable
 * store products, and a buy button shows the localized price of the selected one. m_vItems maps
 * each selector slot to a store product index, with -1 meaning the Tapjoy slot. While the owning
 * MenuPage is active, the buy button is hidden during a selector grab and its text is rebuilt when
 * it reappears. Buying either calls Store.BuyItem or opens Tapjoy offers, depending on the mapped
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyPointsPage : MonoBehaviour 
{
	public GameObject BuyButton;
	public GameObject RestoreTransactionsButton;
	public TextMesh BuyButtonText;

	public IAPSelector Selector;

	public TextMesh buyButtonText;

	public Texture2D _TapjoyIcon;

	#region MONO_BEHAVIOUR
	void Awake()
	{
		// Subscribed in Awake and removed in OnDestroy, so the static event never calls a
		// destroyed page.
		LocalizationManager.EventNewLanguageLoaded += EvNewLanguageLoaded;
	}

	void OnDestroy()
	{
		LocalizationManager.EventNewLanguageLoaded -= EvNewLanguageLoaded;
	}

	void Start () 
	{
		m_vItems = new List<int>();
		m_COMenuPage = gameObject.GetComponent<MenuPage>();

		buyButtonText.text = TSingleton<LocalizationManager>.singleton.GetText("IQ_040");
		LocalizationTextMesh.UpdateCharacterSize(buyButtonText, new Vector2(6.14f, 1.29f), 0.25f );
	}
	

	void Update () 
	{
		if (m_COMenuPage.Aktywne)
			ActiveUpdate();
	}
	#endregion

	void ActiveUpdate()
	{
		if(Selector.isGrabbed() == true)
		{
			BuyButton.SetActive(false);
		}
		else
		{
			// The text is rebuilt only on the frame the button reappears, not every frame.
			if(BuyButton.activeSelf == false)
			{
				BuyButton.SetActive(true);
				// Needs OpenIAP to have filled m_vItems, which Start leaves empty.
				int iItem = m_vItems[Selector.GetSelectedItem()];
				if(iItem >= 0)
				{
					BuyButtonText.text = TSingleton<LocalizationManager>.singleton.GetText("IQ_022") + " $" + Store.instance.getProduct(iItem).price;
				}
				else
				{
					BuyButtonText.text = TSingleton<LocalizationManager>.singleton.GetText("IQ_040");
				}
				LocalizationTextMesh.UpdateCharacterSize(BuyButtonText, new Vector2(6.14f, 1.29f), 0.25f );
			}
		}
	}
	
	private void OpenIAP()
	{
		Selector.ClearSelector();
		m_vItems.Clear();
		int scrollIndex = 0;
		Selector.AddItem(scrollIndex++, _TapjoyIcon);
		m_vItems.Add(-1);

		for (int i = 0; i < Store.instance.getProductsNo(); ++i)
		{
			// Only products with amount 0 and extraPoints set are listed; a special pack is
			// skipped once the whole pack is bought.
			if(Store.instance.getProduct(i).amount == 0 && Store.instance.getProduct(i).extraPoints == true)
			{
				if(Store.instance.getProduct(i).specialPack == true)
				{
					if(Store.instance.isWholePackBought() == false)
					{
						Selector.AddItem(scrollIndex++, Store.instance.getProduct(i).icon);
						m_vItems.Add(i);
					}
				}
				else
				{
					Selector.AddItem(scrollIndex++, Store.instance.getProduct(i).icon);
					m_vItems.Add(i);
				}
			}
		}
		int iItem = m_vItems[Selector.GetSelectedItem()];
		if(iItem >= 0)
		{
			BuyButtonText.text = TSingleton<LocalizationManager>.singleton.GetText("IQ_022") + " $" + Store.instance.getProduct(iItem).price;
		}
		else
		{
			BuyButtonText.text = TSingleton<LocalizationManager>.singleton.GetText("IQ_040");
			
		}
		LocalizationTextMesh.UpdateCharacterSize(BuyButtonText, new Vector2(6.14f, 1.29f), 0.25f );
	}

	private void HandleIAP(Buttons button_id)
	{
		Debug.Log(button_id);
		int iItem = Selector.GetSelectedItem();
		if(button_id == Buttons.BuyIAP)
		{
			// A non-negative mapped index is a store product; -1, held by the first slot, opens
			// Tapjoy offers instead.
			if(m_vItems[iItem] >= 0)
			{
				Store.instance.BuyItem(m_vItems[iItem]);
			}
			else
			{

				Tapjoy.instance.showOffers();
			}
		}
	}

	private void ClosePage()
	{
		Selector.Close();
	}

	void EvNewLanguageLoaded(LocalizationManager.ELanguageID eLanguageID)
	{
		// update new text
		buyButtonText.text = TSingleton<LocalizationManager>.singleton.GetText("IQ_040");
		LocalizationTextMesh.UpdateCharacterSize(buyButtonText, new Vector2(6.14f, 1.29f), 0.25f );	
	}

	private List<int> m_vItems;
	private MenuPage m_COMenuPage;
}
