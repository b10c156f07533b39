using UnityEngine;

/// <summary>
/// A dialog unlocked by dragging its knob to the end of the slider with the pointer.
/// </summary>
public class DialogSliderOnOf : TDialog
{
	public Transform _Knob;
	// The knob's local x at either end of the slider.
	public float _KnobStart;
	public float _KnobEnd = 1.0f;

	protected virtual void Update()
	{
		if (IsActive == false)
		{
			m_bDragging = false;
			return;
		}

		Camera COCamera = GameMenu.instance.GUICamera;
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			m_bDragging = _Knob.collider.Raycast(COCamera.ScreenPointToRay(Input.mousePosition), out hit, 100.0f);
		}
		else if (m_bDragging && Input.GetMouseButton(0))
		{
			float fX = Mathf.Clamp(COCamera.ScreenToWorldPoint(Input.mousePosition).x - _Knob.parent.position.x, _KnobStart, _KnobEnd);
			SetKnob(fX);
			if (fX >= _KnobEnd)
			{
				m_bDragging = false;
				EvUnlocked();
			}
		}
		else if (m_bDragging)
		{
			// let go before the end
			m_bDragging = false;
			SetKnob(_KnobStart);
		}
	}

	protected virtual void EvUnlocked()
	{
		Visible = false;
		SetKnob(_KnobStart);
	}

	void SetKnob(float fX)
	{
		Vector3 vPos = _Knob.localPosition;
		vPos.x = fX;
		_Knob.localPosition = vPos;
	}

	private bool m_bDragging;
}
