public enum TutorialStages
{
	eTutorialJedzenie,
}
