/// <summary>
/// Menu button IDs; GameInput raises them as ints and MenuPage casts them back.
/// </summary>
public enum Buttons
{
	None,
	BuyIAP,
	BuyPoints,
	Options,
	Close,
	iCloud,
}
