[System.Serializable]
public class Item_Shop
{
	public string ResourceName;
	public int SaveID;
	// Points at which the item appears.
	public int WarunekPojawienia;
}
