/// <summary>
/// Fish moods that SaveGame.getFishMood picks from minutes of hunger.
/// </summary>
public enum eFishMood
{
	Normal,
	Agressive,
	Depressed,
}
