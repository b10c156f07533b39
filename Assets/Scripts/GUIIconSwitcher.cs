using UnityEngine;

/// <summary>
/// Shows icon IconID of a strip of icons laid along x in its FastGUITextureC's texture.
/// </summary>
public class GUIIconSwitcher : MonoBehaviour
{
	public float _IconWidthUV = 1.0f / 7.0f;

	public int IconID
	{
		get { return m_nIconID; }
		set
		{
			m_nIconID = value;
			FastGUITextureC COTexture = GetComponent<FastGUITextureC>();
			COTexture.UvStart.x = value * _IconWidthUV;
			COTexture.UpdateUVs();
		}
	}

	private int m_nIconID;
}
