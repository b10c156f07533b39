/*
 * Fades a dialog in and out by driving the alpha of each listed renderer's material through an
 * AnimationCurve. m_fTimer runs from 0 up to _FadeInOutTime while fading in and back down while
 * fading out, and Update advances whichever fade the state calls for. The Visible setter only
 * picks a state; reaching the end of a fade raises _EvShowingEnd or _EvHidingEnd, and hiding then
 * deactivates the object. SetVisible skips the fade and jumps to either end.
 */
using UnityEngine;

public class DialogFadeInOut : DialogInOut
{
	protected enum EState
	{
		HIDE_GLOW,
		FADE_IN_GLOW,
		ACTIVE_GLOW,
		FADE_OUT_GLOW
	}
	
	public AnimationCurve _Animation;
	
	public MeshRenderer[] _Renderers;
	public float _FadeInOutTime = 0.5f;
	
	public bool _HideOnAwake = true;
	
	public override bool Visible
	{
		get 
		{
			return m_eState != EState.HIDE_GLOW;
		}
		
		set 
		{
			if(value)
			{
				// show
				gameObject.SetActive(true);
				m_fActiveTimer = 0.0f;
				
				// Showing during a fade-out reverses from the current timer value, so the alpha
				// does not jump.
				if(m_eState == EState.HIDE_GLOW || m_eState == EState.FADE_OUT_GLOW)
				{
					m_eState = EState.FADE_IN_GLOW;
				}
			}
			else
			{
				// hide
				if(m_eState == EState.ACTIVE_GLOW || m_eState == EState.FADE_IN_GLOW)
				{
					m_eState = EState.FADE_OUT_GLOW;
				}
			}
		}
	}
	
	public override bool IsActive
	{
		get
		{
			return m_eState == EState.ACTIVE_GLOW;
		}
	}
	
	void Awake()
	{
		m_COMaterials = new Material[_Renderers.Length];
		m_vColor = new Color[_Renderers.Length];
		
		for(int i = 0; i < m_COMaterials.Length; i++)
		{
			// Reading material gives each renderer its own material instance, and its starting
			// colour is kept so only alpha changes later.
			m_COMaterials[i] = _Renderers[i].material;
			m_vColor[i] = _Renderers[i].material.GetColor("_Color");
		}

		SetVisible(!_HideOnAwake);
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{		
		switch(m_eState)
		{
		case EState.HIDE_GLOW:
			// nothing to do
			break;
		case EState.FADE_IN_GLOW:
			UpdateFadeInGlow();
			break;
		case EState.ACTIVE_GLOW:
			UpdateActive();
			break;
		case EState.FADE_OUT_GLOW:
			UpdateFadeOutGlow();
			break;
		}
	}
	
	#region FADE_OUT_GLOW_EVENTS
	private void UpdateFadeOutGlow()
	{
		// Example: with _FadeInOutTime 0.5 and the timer at 0.3, the blend is 0.6 and the curve
		// maps it to the alpha.
		m_fTimer -= Time.deltaTime;
		if(m_fTimer > 0)
		{
			// still fading out
			SetBlend(m_fTimer / _FadeInOutTime);
		}
		else
		{
			// fade over
			m_fTimer = 0.0f;
			SetBlend(0.0f);
			m_eState = EState.HIDE_GLOW;
			
			if(_EvHidingEnd != null) _EvHidingEnd();
			
			gameObject.SetActive(false);
		}
	}
	#endregion
	
	#region FADE_IN_GLOW_EVENTS
	private void UpdateFadeInGlow()
	{
		m_fTimer += Time.deltaTime;
		if(m_fTimer < _FadeInOutTime)
		{
			// still fading in
			SetBlend(m_fTimer / _FadeInOutTime);
		}
		else
		{
			// fade over
			m_fTimer = _FadeInOutTime;
			SetBlend(1.0f);
			m_eState = EState.ACTIVE_GLOW;
			m_fActiveTimer = 0.0f;
			
			if(_EvShowingEnd != null) _EvShowingEnd();
		}
	}
	#endregion
	
	/// <summary>
	/// Empty hook run each frame in ACTIVE_GLOW; overrides can use m_fActiveTimer, which is reset
	/// on each show and at the end of fade-in.
	/// </summary>
	virtual protected void UpdateActive()
	{
	}
	
	private void SetBlend(float fBlend)
	{
		for(int i = 0; i < m_COMaterials.Length; i++)
		{
			m_vColor[i].a = _Animation.Evaluate(fBlend);
			m_COMaterials[i].SetColor("_Color", m_vColor[i]);
		}
	}
	
	public float GetBlend()
	{
		// Gives the curve value for the current timer, so it matches the alpha last applied to the
		// materials.
		return _Animation.Evaluate(m_fTimer / _FadeInOutTime);
	}
	
	public void SetVisible(bool bVisible)
	{
		if(bVisible)
		{
			SetBlend(1.0f);
			m_eState = EState.ACTIVE_GLOW;
			gameObject.SetActive(true);
			
			m_fTimer = _FadeInOutTime;
		}
		else
		{
			SetBlend(0.0f);
			m_eState = EState.HIDE_GLOW;
			gameObject.SetActive(false);
			
			m_fTimer = 0.0f;
		}
	}
	
	public override void Reset()
	{
		SetVisible(false);
	}
	
	protected EState m_eState = EState.HIDE_GLOW;
	[ContextMenu("Find Renderers")]
	public void FindRenderers()
	{
		_Renderers = gameObject.GetComponentsInChildren<MeshRenderer>();
	}
	
	private float m_fTimer;
	
	Material[] m_COMaterials;
	Color[] m_vColor;
	
	protected float m_fActiveTimer;
}
