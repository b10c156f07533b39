/*
 * On start, spawns the ryba and piasek items and one random tla entry at once. DelayedCreate then
 * shows three distinct random picks from Other as popups, one every two seconds.
 */
using UnityEngine;
using System.Collections;

public class DemoShop : MonoBehaviour
{
	public Item_Shop ryba;
	public Item_Shop piasek;
	
	public Item_Shop[] tla;
	
	public Item_Shop[] Other;

	int[] losy;
	
	// Use this for initialization
	void Start () 
	{
		// Every slot starts at -1, so the duplicate check below never matches an unfilled slot,
		// since picks run from 0 to 9.
		losy = new int[3];
		for (int i=0; i!=losy.Length; i++)
		{
			losy[i]=-1;
		}
		
		//get picks
		for (int q=0; q!=losy.Length; q++)
		{
			bool done= false;
			while (!done)
			{
				// Range with int arguments excludes its upper bound, so a pick is 0 to 9; draws 4,
				// 4, 7, 2 give losy {4, 7, 2}, with the second 4 retried.
				int new_try = UnityEngine.Random.Range(0,10);
				
				//check dblocator
				bool used=false;
				for (int z=0; z!=losy.Length; z++)
				{
					if (new_try == losy[z])
						used = true;
				}
							
				if (!used)
				{
					// yay mam
					losy[q]=new_try;
					done = true;
				}
			}
		}
		
		
		CreateItem( ryba );
		CreateItem( piasek );
		CreateItem( tla[ UnityEngine.Random.Range(0,tla.Length) ] );
		
		StartCoroutine(DelayedCreate());
	}
	
	private IEnumerator DelayedCreate()
	{
		for (int q=0; q!=losy.Length; q++)
		{
			// A pick at or past Other.Length is skipped, so fewer than three popups may appear.
			if (losy[q] >= 0 && losy[q] < Other.Length)
			{
				// The wait comes before each popup, so even the first popup appears two seconds
				// after Start.
				yield return new WaitForSeconds(2.0f);
				CreateItemPopup ( Other[ losy[q] ] );
			}
		}
	}
	
	void CreateItem(Item_Shop shop_item)
	{
		if (shop_item == null)
			return;
									
		Object item = Resources.Load( shop_item.ResourceName );
		GameObject my_obj;
		// Resources.Load yields null when no resource has that name, and then nothing is spawned.
		if (item != null)
		{
			my_obj = (GameObject)(Instantiate ( item ));
			my_obj.BroadcastMessage("CreatedFromSave",SendMessageOptions.DontRequireReceiver);
			
			my_obj.BroadcastMessage("OnCreated", shop_item.SaveID,SendMessageOptions.DontRequireReceiver);
		}			
		
	}
	
	
	void CreateItemPopup(Item_Shop shop_item)
	{						
		Object item = Resources.Load( shop_item.ResourceName );
		GameObject my_obj;
		if (item != null)
		{
			my_obj = (GameObject)(Instantiate ( item ));
			// SendMessage delivers PopUp only to the root object, while BroadcastMessage sends the
			// other two messages to its children as well.
			my_obj.SendMessage("PopUp",SendMessageOptions.DontRequireReceiver);
			my_obj.BroadcastMessage("StartWpadania",SendMessageOptions.DontRequireReceiver);
			
			my_obj.BroadcastMessage("OnCreated", shop_item.SaveID,SendMessageOptions.DontRequireReceiver);
		}			
		
	}	
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
