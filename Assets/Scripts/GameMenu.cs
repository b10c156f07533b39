/*
 * Scene-wide menu hub reached through instance, set in Awake, mainly for its GUI camera. Each
 * frame it refreshes orientation and aspect.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
	public static GameMenu instance;

	public Camera _GUICamera;
	public TextMesh _PointsPopup;
	public MeshRenderer[] _Renderers;

	public Camera GUICamera { get { return _GUICamera; } }

	#region MONO_BEHAVIOUR
	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		// The layouts follow the device: AspectTransform by the aspect, dialogs by the orientation.
		iPhoneStuff.UpdateScreenOrientation();
		iPhoneStuff.CalcAspect();
	}
	#endregion

	public void ShowPointsPopup(int nPoints)
	{
		// For nPoints 250 the popup reads "+250".
		_PointsPopup.text = "+" + nPoints;
		_PointsPopup.gameObject.SetActive(true);
	}

	public void setFade(float fFade)
	{
		foreach (MeshRenderer CORenderer in _Renderers)
		{
			// Only the alpha of each listed renderer's colour changes; its RGB is kept.
			Color color = CORenderer.material.GetColor("_Color");
			color.a = fFade;
			CORenderer.material.SetColor("_Color", color);
		}
	}
}
