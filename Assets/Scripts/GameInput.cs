/*
 * Turns left-button presses into button presses. A press picks the nearest Button whose collider a
 * GUI-camera ray hits; OnKeyDown buttons fire at once, OnKeyUp buttons fire on release only while
 * the pointer is still over that same button. Firing calls the button's EvButtonDown and then
 * raises EventBtnDown with its ID.
 */
using UnityEngine;

/// <summary>
/// Presses of the pointer on the buttons' colliders, seen through the GUI camera.
/// </summary>
public class GameInput : MonoBehaviour
{
	public static event System.Action<int> EventBtnDown;

	#region MONO_BEHAVIOUR
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			m_COPressed = ButtonAtPointer();
			if (m_COPressed != null && m_COPressed.RekcjaNa == Button.eReakcja.OnKeyDown)
				Press(m_COPressed);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (m_COPressed != null && m_COPressed.RekcjaNa == Button.eReakcja.OnKeyUp && ButtonAtPointer() == m_COPressed)
				Press(m_COPressed);
			m_COPressed = null;
		}
	}
	#endregion

	Button ButtonAtPointer()
	{
		Ray ray = GameMenu.instance.GUICamera.ScreenPointToRay(Input.mousePosition);
		Button CONearest = null;
		float fNearest = float.MaxValue;
		// Every Button in the scene is tested on each press and the closest hit wins, so
		// overlapping buttons never both fire.
		foreach (Button COButton in Object.FindObjectsOfType(typeof(Button)))
		{
			RaycastHit hit;
			if (COButton.collider != null && COButton.collider.Raycast(ray, out hit, 100.0f) && hit.distance < fNearest)
			{
				CONearest = COButton;
				fNearest = hit.distance;
			}
		}
		return CONearest;
	}

	static void Press(Button COButton)
	{
		COButton.EvButtonDown();
		if (EventBtnDown != null)
			EventBtnDown((int)COButton.ButtonID);
	}

	private Button m_COPressed;
}
