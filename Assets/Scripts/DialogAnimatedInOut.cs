/*
 * Shows and hides a dialog by playing legacy Animation clips, tracking HIDE, MOVE_IN, ACTIVE and
 * MOVE_OUT. The Visible setter starts a clip, and the animation events AnimEndShowing and
 * AnimEndHiding finish each transition, raise the inherited delegates and, for hiding, deactivate
 * the object.
 */
using UnityEngine;

public class DialogAnimatedInOut : DialogInOut
{
	protected enum EState
	{
		HIDE,
		MOVE_IN,
		ACTIVE,
		MOVE_OUT
	}
	
	public Animation _Animation;
	public AnimationClip _ClipShow;
	public AnimationClip _ClipHide;

	public bool _HideOnAwake = true;
	
	public override bool Visible
	{
		get 
		{
			return m_eState != EState.HIDE;
		}
		
		set 
		{
			// A request made while any clip is playing is dropped, not queued; showing only starts
			// from HIDE and hiding only from ACTIVE.
			if(!_Animation.isPlaying)
			{
				if(value)
				{
					// show
					gameObject.SetActive(true);
					if(m_eState == EState.HIDE)
					{
						m_eState = EState.MOVE_IN;
						_Animation.Rewind(_ClipShow.name);
						_Animation.Play(_ClipShow.name);
					}
				}
				else if(m_eState == EState.ACTIVE)
				{
					// hide
					m_eState = EState.MOVE_OUT;
					_Animation.Rewind(_ClipHide.name);
					_Animation.Play(_ClipHide.name);
				}
			}
		}
	}
	
	public override bool IsActive
	{
		get
		{
			return m_eState == EState.ACTIVE;
		}
	}
	
	void Awake()
	{
		m_COTransform = transform;
		
		SetVisible(!_HideOnAwake);
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void SetVisible(bool bVisible)
	{
		if(bVisible)
		{
			m_eState = EState.ACTIVE;
			gameObject.SetActive(true);
			
			// Jumps to 99% of the show clip so the dialog appears at once in its near-final pose.
			_Animation[_ClipShow.name].normalizedTime = 0.99f;
			_Animation.Play(_ClipShow.name);
		}
		else
		{
			m_eState = EState.HIDE;
			gameObject.SetActive(false);
		}
	}
	
	public override void Reset()
	{
		SetVisible(false);
	}
	
	#region ANIM_EVENTS
	public void AnimEndShowing()
	{
		_Animation.Stop(_ClipShow.name);
		m_eState = EState.ACTIVE;
		if(_EvShowingEnd != null)
			_EvShowingEnd();
	}

	public void AnimEndHiding()
	{
		_Animation.Stop(_ClipHide.name);
		m_eState = EState.HIDE;
		if(_EvHidingEnd != null)
			_EvHidingEnd();
		// Deactivated after the callback so the handler runs while the object is still active.
		gameObject.SetActive(false);
	}
	#endregion
	
	protected EState m_eState = EState.HIDE;
	protected Transform m_COTransform;
}
