using UnityEngine;

public static class Platform
{
	/// <summary>
	/// An iPad for a 4:3 screen, else an iPhone; portrait while the screen is taller than wide.
	/// </summary>
	public static Device Device
	{
		get
		{
			bool bPortrait = Screen.height > Screen.width;
			float fRatio = bPortrait ? (float)Screen.height / Screen.width : (float)Screen.width / Screen.height;
			if (Mathf.Abs(fRatio - 4.0f / 3.0f) < 0.01f)
				return bPortrait ? Device.iPadPortrait : Device.iPadLandscape;
			return bPortrait ? Device.iPhonePortrait : Device.iPhoneLandscape;
		}
	}
}
