/*
 * On a shop buy, sets FoodTutorial and save flags, then marks the eTutorialJedzenie stage done.
 */
using UnityEngine;

public class TutorialJedzenie : MonoBehaviour {

    public void OnShopEventBuy()
	{
		SaveGame.ThemeEnabled = 1;
		PlayerPrefs.SetInt("FoodTutorial", 1);
		SaveGame.StandbyText = 6;
		Tutorial.instance.setTutorialStageDone(TutorialStages.eTutorialJedzenie);
	}
}
