using UnityEngine;

public class Shop : MonoBehaviour
{
	[System.Serializable]
	public class ItemType
	{
		public Item_Shop[] Items;
	}

	public static Shop instance;

	// Types 0 to 6, in the order of the next item dialog's icons.
	public ItemType[] _ItemTypes;

	#region MONO_BEHAVIOUR
	void Awake()
	{
		instance = this;
	}
	#endregion

	public bool isThisType(int nType, Item_Shop item)
	{
		return nType < _ItemTypes.Length && System.Array.IndexOf(_ItemTypes[nType].Items, item) >= 0;
	}
}
