/// <summary>
/// Serializable pair of a display name and a resource name.
/// </summary>
[System.Serializable]
public class ShopItem
{
	public string name;
	public string resource_name;
}
