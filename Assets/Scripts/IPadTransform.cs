using UnityEngine;

public class EnumFromEditor : System.Attribute{
	public string TypeName;
	public EnumFromEditor(string TypeName){
		this.TypeName = TypeName;
	}
}

public enum Device
{
	none,
	iPhonePortrait,
	iPhoneLandscape,
	iPadPortrait,
	iPadLandscape
};

/// <summary>
/// Set the position and scale of an object at runtime in the editor
/// </summary>

// Set these on the IPad safe area, each resolution has it's own settings

[ExecuteInEditMode]
public class IPadTransform : MonoBehaviour
{
	/// <summary>
	/// Data class only used to save and reset the original position and scales, no other use
	/// </summary>	
	[System.Serializable]
    public class Data
    {
        public Vector3 origScale; // Scale
        public Vector3 origPosition;	// Position
    }
	
	// Device being simulated
	[HideInInspector]
	private Device current_device;

	[HideInInspector]
	// Set these Resolutions for various device resolutions below ( can add or remove your own )
    public Data Resolution_iPhoneLandscape;	
	[HideInInspector]
    public bool iPhoneLandscape_saved;	
	
	[HideInInspector]
	// Set these Resolutions for various device resolutions below ( can add or remove your own )
    public Data Resolution_iPhonePortrait;	
	[HideInInspector]
    public bool iPhonePortrait_saved;	
	
	[HideInInspector]
	// Set these Resolutions for various device resolutions below ( can add or remove your own )
    public Data Resolution_iPadPortrait;	
	[HideInInspector]
    public bool iPadPortrait_saved;	
	
	[HideInInspector]
	// Set these Resolutions for various device resolutions below ( can add or remove your own )
    public Data Resolution_iPadLandscape;	
	[HideInInspector]
    public bool iPadLandscape_saved;	
	
	/// <summary>
	/// Starts as iPhonePortrait; on first use of each device the current transform is captured
	/// instead of applied.
	/// </summary>
	void Awake()
	{
		// Use Data class for each device in the above list, and change the Enum definition as needed
		SwitchTo(Device.iPhonePortrait);
    }

	void LateUpdate()
	{		
		// Check if device needs to be changed
		if (current_device != Platform.Device)
		{
			// Switch to new device
			SwitchTo(Platform.Device);
		}
	}
	
	private void SwitchTo(Device plat)
    {
		// Set device to simulate

		if (plat == Device.iPhoneLandscape)
		{
			// The first visit to a device stores the transform as it is; later visits restore it,
			// so the layout seen on first switch becomes that device's default.
			if (!iPhoneLandscape_saved)
			{
				Resolution_iPhoneLandscape.origPosition = transform.localPosition;
        		Resolution_iPhoneLandscape.origScale = transform.localScale;
				iPhoneLandscape_saved = true;
			}else
			{
				transform.localPosition = Resolution_iPhoneLandscape.origPosition;
	            transform.localScale = Resolution_iPhoneLandscape.origScale;
			}
	    }
			
		if (plat == Device.iPhonePortrait)
		{
			if (!iPhonePortrait_saved)
			{
				Resolution_iPhonePortrait.origPosition = transform.localPosition;
        		Resolution_iPhonePortrait.origScale = transform.localScale;
				iPhonePortrait_saved = true;
			}else
			{
				transform.localPosition = Resolution_iPhonePortrait.origPosition;
	            transform.localScale = Resolution_iPhonePortrait.origScale;
			}
	    }
			
		if (plat == Device.iPadLandscape)
		{
			if (!iPadLandscape_saved)
			{
				Resolution_iPadLandscape.origPosition = transform.localPosition;
        		Resolution_iPadLandscape.origScale = transform.localScale;
				iPadLandscape_saved = true;
			}else
			{
				transform.localPosition = Resolution_iPadLandscape.origPosition;
	            transform.localScale = Resolution_iPadLandscape.origScale;
			}
	    }
		
		// Device.none matches no branch and leaves the transform alone but is still stored as
		// current.
		if (plat == Device.iPadPortrait)
		{
			if (!iPadPortrait_saved)
			{
				Resolution_iPadPortrait.origPosition = transform.localPosition;
        		Resolution_iPadPortrait.origScale = transform.localScale;
				iPadPortrait_saved = true;
			}else
			{
				transform.localPosition = Resolution_iPadPortrait.origPosition;
	            transform.localScale = Resolution_iPadPortrait.origScale;
			}
	    }
		
		current_device = plat;
	}
	
	/// <summary>
	/// Overwrites the stored values for the current device only, without touching the saved flags.
	/// </summary>
	public void Save()
	{
		if (current_device == Device.iPhoneLandscape)
		{
			Resolution_iPhoneLandscape.origPosition = transform.localPosition;
	        Resolution_iPhoneLandscape.origScale = transform.localScale;
	    }
			
		if (current_device == Device.iPhonePortrait)
		{
			Resolution_iPhonePortrait.origPosition = transform.localPosition;
	        Resolution_iPhonePortrait.origScale = transform.localScale;
	    }
			
		if (current_device == Device.iPadLandscape)
		{
			Resolution_iPadLandscape.origPosition = transform.localPosition;
	        Resolution_iPadLandscape.origScale = transform.localScale;
	    }
		
		if (current_device == Device.iPadPortrait)
		{
			Resolution_iPadPortrait.origPosition = transform.localPosition;
	        Resolution_iPadPortrait.origScale = transform.localScale;
	    }
	}   
}
