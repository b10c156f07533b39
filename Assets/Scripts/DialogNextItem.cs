/*
 * Shows how far the player is from the next shop item: EvShowDialogNextItem picks the item's icon,
 * sets the progress target and the time left, and once the dialog finishes showing, one of the
 * minute, hour or day labels fades in. The progress bar animates only after a delay coroutine
 * re-enables the component. Any button press while the dialog is active hides it and all three
 * labels.
 */
using UnityEngine;
using System.Collections;

public class DialogNextItem : TDialog
{
	public DialogFadeInOut _Days;
	public DialogFadeInOut _Hours;
	public DialogFadeInOut _Minutes;

	public GUIIconSwitcher _NextItemIcon;
	public BorderedGUI _ProgressBar;
	
	public float _DelayProgressBar = 1.0f;
	
	public static event System.Action EventStartShowing;
	public static event System.Action EventStartHiding;

	public override bool Visible
	{
		get 
		{
			return base.Visible;
		}
		set
		{
			base.Visible = value;
			if(value == true)
			{
				if(EventStartShowing != null)
					EventStartShowing();
			}
			else
			{
				if (EventStartHiding != null)
					EventStartHiding();
			}
		}
	}
	
	#region MONO_BEHAVIOUR
	public override void Awake()
	{
		base.Awake();
		GameInput.EventBtnDown += EvBtnDown;
		enabled = false;
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		GameInput.EventBtnDown -= EvBtnDown;
	}
	
	void EvBtnDown(int nID)
	{
		if(IsActive)
		{
			StopAllCoroutines();
			
			Visible = false;
			_Minutes.Visible = false;
			_Hours.Visible = false;
			_Days.Visible = false;
		}
	}
	
	void Update()
	{
		// Moves 10% of the gap per frame until within 0.001; e.g. progress 0.5 gives a bar width
		// of 1.715, always kept within 0.5 to 3.5.
		if(Mathf.Abs(m_fCurrentProgress - m_fTargetProgress) > 0.001f)
		{
			m_fCurrentProgress = Mathf.Lerp(m_fCurrentProgress, m_fTargetProgress, 0.1f);
			_ProgressBar.Wymiary.x = Mathf.Clamp(m_fCurrentProgress * 3.43f, 0.5f, 3.5f);
		}
	}
	#endregion
	
	public void EvShowDialogNextItem(Item_Shop item, Item_Shop prev_item)
	{
		enabled = false;
		m_bAnimProgressBarEnabled = false;
		
		_NextItemIcon.IconID = 0;
		_Days.SetVisible(false);
		_Hours.SetVisible(false);
		_Minutes.SetVisible(false);

		for(int i = 0; i != 7; i++)
		{
			// If several types match, the last one wins; with none the icon stays 0.
			if(Shop.instance.isThisType(i, item))
			{
				_NextItemIcon.IconID = i;
			}
		}

		// InverseLerp clamps to 0–1; e.g. thresholds 100 and 200 with 150 points give 0.5.
		m_fTargetProgress = Mathf.InverseLerp(prev_item.WarunekPojawienia, item.WarunekPojawienia, SaveGame.Points);
		_ProgressBar.Wymiary.x = 0.5f;
		m_fCurrentProgress = 0.0f;
		
		// Ten minutes per missing point, e.g. 30 points short gives 300 minutes, which shows the
		// hours label.
		m_nMinutesToNextItem = (item.WarunekPojawienia - SaveGame.Points) * 10;
	}
	
	#region ANIM_EVENTS
	public override void EvEndShowing()
	{
		base.EvEndShowing();
		
		if(m_nMinutesToNextItem < 60)
			_Minutes.Visible = true;
		else if(m_nMinutesToNextItem < 1440)
			_Hours.Visible = true;
		else
			_Days.Visible = true;
		
		StartCoroutine(DelayEnableAnimProgressBar());
	}
	
	
	IEnumerator DelayEnableAnimProgressBar()
	{
		yield return new WaitForSeconds(_DelayProgressBar);
		enabled = true;
	}
	#endregion

	bool m_bAnimProgressBarEnabled;
	int m_nMinutesToNextItem;
	float m_fCurrentProgress;
	float m_fTargetProgress = 1.0f;
}
