using UnityEngine;

/// <summary>
/// Opens and closes a page on its buttons. Opening, closing and each other button pressed while the
/// page is open reach the page's script by the messages named here.
/// </summary>
public class MenuPage : MonoBehaviour
{
	public Buttons _OpenButton;
	public Buttons _CloseButton;
	public string _OpenMessage;
	public string _CloseMessage;
	public string _ButtonMessage;

	public bool Aktywne { get { return m_bAktywne; } }

	#region MONO_BEHAVIOUR
	void Awake()
	{
		GameInput.EventBtnDown += EvBtnDown;
	}

	void OnDestroy()
	{
		GameInput.EventBtnDown -= EvBtnDown;
	}
	#endregion

	void EvBtnDown(int nID)
	{
		Buttons eButton = (Buttons)nID;
		if (m_bAktywne == false)
		{
			if (eButton == _OpenButton)
			{
				m_bAktywne = true;
				Send(_OpenMessage, null);
			}
		}
		else if (eButton == _CloseButton)
		{
			m_bAktywne = false;
			Send(_CloseMessage, null);
		}
		else
			Send(_ButtonMessage, eButton);
	}

	void Send(string strMessage, object value)
	{
		if (strMessage != "")
			SendMessage(strMessage, value, SendMessageOptions.DontRequireReceiver);
	}

	private bool m_bAktywne;
}
