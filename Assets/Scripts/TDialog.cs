using UnityEngine;

/// <summary>
/// Base of the game's dialogs: shows and hides through its DialogInOut and hears when either ends.
/// </summary>
public class TDialog : MonoBehaviour
{
	public DialogInOut _DialogInOut;

	public virtual bool Visible
	{
		get { return _DialogInOut.Visible; }
		set { _DialogInOut.Visible = value; }
	}

	public virtual bool IsActive
	{
		get { return _DialogInOut.IsActive; }
	}

	#region MONO_BEHAVIOUR
	public virtual void Awake()
	{
		_DialogInOut._EvShowingEnd = EvEndShowing;
		_DialogInOut._EvHidingEnd = EvEndHiding;
	}

	public virtual void OnDestroy()
	{
		if (_DialogInOut)
		{
			_DialogInOut._EvShowingEnd = null;
			_DialogInOut._EvHidingEnd = null;
		}
	}
	#endregion

	#region ANIM_EVENTS
	public virtual void EvEndShowing()
	{
	}

	public virtual void EvEndHiding()
	{
	}
	#endregion
}
