/*
 * Shifts the UV start of a sibling BorderedGUI and/or FastGUITextureC by Offset while the left
 * mouse button is held with the pointer over this object's collider, and restores the original UVs
 * otherwise. The original start is captured once in Start, and was_modified makes each frame act
 * only on a change of state, so UpdateUVs runs once per press and once per release.
 */
using UnityEngine;

public class ButtonGlow : MonoBehaviour {

	public Vector2 Offset;
	private bool was_modified = false;
	private BorderedGUI bGUI;
	private FastGUITextureC fGUI;
	Vector2 org_UV_start;
	// Use this for initialization
	void Start () {
		
		bGUI = GetComponent<BorderedGUI>();
		if(bGUI != null)
		{
			org_UV_start = bGUI.UvStart;
		}
		fGUI = GetComponent<FastGUITextureC>();
		if(fGUI != null)
		{
			// With both components present, the FastGUITextureC start overwrites the saved one and
			// is then restored onto both.
			org_UV_start = fGUI.UvStart;
		}

	}
	
	void Update()
	{
		bool mod = false;
		if(Input.GetMouseButton(0))
		{
			RaycastHit hit;
			if(collider.Raycast(GameMenu.instance.GUICamera.ScreenPointToRay(Input.mousePosition), out hit, 100.0f))
			{
				mod = true;
			}
			else
			{
				mod = false;
			}
		}
		else
		{
			mod = false;
		}
		
		if(mod && !was_modified)
		{
			if(bGUI != null)
			{
				bGUI.UvStart = org_UV_start + Offset;
				bGUI.UpdateUVs();
			}
			if(fGUI != null)
			{
				fGUI.UvStart = org_UV_start + Offset;
				fGUI.UpdateUVs();
			}
			was_modified = true;
		}
		else if( !mod && was_modified)
		{
			if(bGUI != null)
			{
				bGUI.UvStart = org_UV_start;
				bGUI.UpdateUVs();
			}
			if(fGUI != null)
			{
				fGUI.UvStart = org_UV_start;
				fGUI.UpdateUVs();
			}
			was_modified = false;
		}
		
	}
}
