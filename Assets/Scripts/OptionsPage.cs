using UnityEngine;

public class OptionsPage : MonoBehaviour
{
	public static event System.Action<bool> EventBtniCloudPressed;

	// Reached through the page's MenuPage for each button pressed while the page is open.
	void HandleButton(Buttons eButton)
	{
		if (eButton == Buttons.iCloud && EventBtniCloudPressed != null)
			EventBtniCloudPressed(!iCloudPrefsWrapper.CloudEnabled);
	}
}
