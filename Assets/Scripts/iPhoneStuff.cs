/*
 * Static screen helpers that GameMenu calls each frame: orientation follows the device, and aspect
 * snaps to a fixed list.
 */
using UnityEngine;

public class iPhoneStuff
{
	public static double aspect;

	/// <summary>
	/// Screen width over height, snapped to the nearest aspect that AspectTransform lists.
	/// </summary>
	public static void CalcAspect()
	{
		double fScreen = (double)Screen.width / Screen.height;
		// aspect keeps its last value and moves only when a listed aspect is strictly nearer; a
		// 640 x 1136 portrait screen (0.563) snaps to 0.56.
		foreach (double fAspect in m_vAspects)
			if (System.Math.Abs(fAspect - fScreen) < System.Math.Abs(aspect - fScreen))
				aspect = fAspect;
	}

	public static void UpdateScreenOrientation()
	{
		DeviceOrientation eDevice = Input.deviceOrientation;
		// Only Portrait through LandscapeRight are copied, so face-up, face-down and unknown leave
		// the orientation unchanged.
		if (eDevice >= DeviceOrientation.Portrait && eDevice <= DeviceOrientation.LandscapeRight)
			Screen.orientation = (ScreenOrientation)eDevice;
	}

	private static readonly double[] m_vAspects = { 0.56, 0.5875, 0.62, 0.67, 0.75, 1.33, 1.50, 1.60, 1.67, 1.71, 1.78 };
}
