/*
 * Plays the cached AudioSource, if present, whenever EvButtonDown is called; RekcjaNa and ButtonID
 * are not read here.
 */
using UnityEngine;


public class Button : MonoBehaviour 
{
	public enum eReakcja
	{
		OnKeyUp,
		OnKeyDown,
	}

	public eReakcja RekcjaNa;
	public Buttons ButtonID;
	
	void Awake()
	{
		m_COAudio = audio;
	}

	public void EvButtonDown()
	{
		if (m_COAudio)
			m_COAudio.Play();
	}
	private AudioSource m_COAudio;
}
