/*
 * Extends the slider dialog: it keeps itself _OffsetY above the screen's bottom centre after each
 * orientation change, raises static events on showing, unlocking and end of hiding, and after
 * unlocking feeds the fade dialog's blend to GameMenu every frame.
 */
using UnityEngine;

public class DialogBabyModeOnOf : DialogSliderOnOf
{
	public float _OffsetY = 1.0f;
	
	public GameMenu _GameMenu;
	
	public static event System.Action EventSliderUnlocked;
	public static event System.Action<bool> EventDialogVisible;
	
	public override void Awake()
	{
		base.Awake();
		_DialogInOut._EvHidingEnd = EvEndHiding;
		
		// Null unless _DialogInOut is a DialogFadeInOut, which the unlocked branch of Update
		// needs.
		m_COFadeInOut = _DialogInOut as DialogFadeInOut;
	}
	
	public override bool Visible
	{
		get
		{
			return base.Visible;
		}
		
		set 
		{
			base.Visible = value;
			if(value)
			{
				// Each showing clears the unlocked flag, so the menu fade stops following the
				// dialog.
				m_bUnlocked = false;
				
				if(EventDialogVisible != null)
					EventDialogVisible(value);
			}
		}
	}
	
	protected override void Update()
	{
		base.Update();
		if(m_eCurrentOrientation != Screen.orientation)
		{
			Vector3 pos = _GUICamera.ScreenToWorldPoint(new Vector3(Screen.width / 2f, 0.0f, _GUICamera.nearClipPlane));
			Vector3 current_pos = transform.position;
			current_pos.y = pos.y + _OffsetY;
			transform.position = current_pos;
			m_eCurrentOrientation = Screen.orientation;
		}
		
		if(m_bUnlocked)
		{
			_GameMenu.setFade(m_COFadeInOut.GetBlend());
		}
	}
	
	protected override void EvUnlocked()
	{
		base.EvUnlocked();
		if(EventSliderUnlocked != null)
			EventSliderUnlocked();
		m_bUnlocked = true;
	}
	
	public override void EvEndHiding() 
	{
		base.EvEndHiding();
		if(EventDialogVisible != null)
			EventDialogVisible(false);
	}
	
	bool m_bUnlocked;
	public Camera _GUICamera;
	ScreenOrientation m_eCurrentOrientation;
	DialogFadeInOut m_COFadeInOut;
}
