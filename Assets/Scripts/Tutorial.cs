/*
 * Keeps a "Tutorial <stage>" flag per stage in PlayerPrefs; the tutorial runs while any stage is
 * still unset.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public static Tutorial instance;

	#region MONO_BEHAVIOUR
	void Awake()
	{
		instance = this;
	}
	#endregion

	public bool isTutorial()
	{
		foreach (TutorialStages eStage in System.Enum.GetValues(typeof(TutorialStages)))
			if (PlayerPrefs.GetInt("Tutorial " + eStage, 0) == 0)
				return true;
		return false;
	}

	public void setTutorialStageDone(TutorialStages eStage)
	{
		PlayerPrefs.SetInt("Tutorial " + eStage, 1);
	}
}
