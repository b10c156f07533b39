/// <summary>
/// Tutorial stages; Tutorial checks each one's PlayerPrefs flag by name.
/// </summary>
public enum TutorialStages
{
	eTutorialJedzenie,
}
