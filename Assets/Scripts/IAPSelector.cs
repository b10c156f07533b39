using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A row of items dragged along x with the pointer; letting go settles on the nearest item.
/// </summary>
public class IAPSelector : MonoBehaviour
{
	// Screen pixels from one item to the next.
	public float _ItemWidth = 100.0f;

	#region MONO_BEHAVIOUR
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			m_bGrabbed = m_vIcons.Count > 0 && collider.Raycast(GameMenu.instance.GUICamera.ScreenPointToRay(Input.mousePosition), out hit, 100.0f);
			m_fGrabX = Input.mousePosition.x;
			m_fGrabScroll = m_fScroll;
		}
		else if (m_bGrabbed && Input.GetMouseButton(0))
		{
			m_fScroll = Mathf.Clamp(m_fGrabScroll - (Input.mousePosition.x - m_fGrabX) / _ItemWidth, 0.0f, m_vIcons.Count - 1);
		}
		else if (m_bGrabbed)
		{
			m_bGrabbed = false;
			m_nSelected = (int)System.Math.Round(m_fScroll);
			m_fScroll = m_nSelected;
		}
	}
	#endregion

	public void ClearSelector()
	{
		m_vIcons.Clear();
		m_nSelected = 0;
		m_fScroll = 0.0f;
	}

	public void AddItem(int nIndex, Texture2D icon)
	{
		m_vIcons.Insert(nIndex, icon);
	}

	public int GetSelectedItem()
	{
		return m_nSelected;
	}

	public bool isGrabbed()
	{
		return m_bGrabbed;
	}

	public void Close()
	{
		m_bGrabbed = false;
		ClearSelector();
	}

	private List<Texture2D> m_vIcons = new List<Texture2D>();
	private int m_nSelected;
	private bool m_bGrabbed;
	private float m_fScroll;
	private float m_fGrabScroll;
	private float m_fGrabX;
}
