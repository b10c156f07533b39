using UnityEngine;

/// <summary>
/// Set the position and scale of an object at runtime in the editor
/// </summary>

// Set these on the IPad safe area, each aspect ratio has it's own settings

[ExecuteInEditMode]
public class AspectTransform : MonoBehaviour 
{
	/// <summary>
	/// Data class only used to save and reset the original position and scales, no other use
	/// </summary>
	[System.Serializable]
    public class Data
    {
        public Vector3 origPosition;    // Position
        public Vector3 origScale = new Vector3(1,1,1);  // Scale
    }

	// Precalculated for All Android Device Resolutions:
	// http://en.wikipedia.org/wiki/List_of_displays_by_pixel_density#Android
	
	private double aspect;
	
	// Copy these for new Aspect Ratios
	public Data Aspect_0_56;        
	public Data Aspect_0_5875;
	public Data Aspect_0_62;
	public Data Aspect_0_67;
	public Data Aspect_0_75;
	public Data Aspect_1_33;
	public Data Aspect_1_50;
	public Data Aspect_1_60;
	public Data Aspect_1_67;
	public Data Aspect_1_71;
	public Data Aspect_1_78;
	/// <summary>
	/// iPod_Landscape and iPod_Portrait have no branch in SwitchTo, so they are never applied.
	/// </summary>
	public Data iPod_Landscape;
	public Data iPod_Portrait;	
		
	void Awake() 
	{
		iPhoneStuff.UpdateScreenOrientation();
		iPhoneStuff.CalcAspect();
		
		// Cached so Update switches only when iPhoneStuff.aspect changes, not every frame.
		aspect = iPhoneStuff.aspect;
		SwitchTo(aspect);
    }
	
	void Update()
	{
		// Exact double compare; any change, however small, triggers SwitchTo.
		if (aspect != iPhoneStuff.aspect)
		{
			aspect = iPhoneStuff.aspect;
			
			// Switch to new device
			SwitchTo(iPhoneStuff.aspect);
		}
	}
	
	/// <summary>
	/// Switch transform of object to specified aspect ratio
	/// </summary>
	/// <param name='pickedAspect'>
	/// Picked aspect.
	/// </param>
	public void SwitchTo(double pickedAspect)
    {
        // look which aspect ratio is matching and set values accordingly
        if (pickedAspect == 0.56)
        {
            // Aspect values are matched by exact equality, so a computed aspect must equal the
            // literal exactly, e.g. 0.56 matches but 0.5625 leaves the transform untouched.
            transform.localPosition = Aspect_0_56.origPosition;
            transform.localScale = Aspect_0_56.origScale;
        }
        else if (pickedAspect == 0.5875)
        {
            transform.localPosition = Aspect_0_5875.origPosition;
            transform.localScale = Aspect_0_5875.origScale;
        }
        else if (pickedAspect == 0.62)
        {
            transform.localPosition = Aspect_0_62.origPosition;
            transform.localScale = Aspect_0_62.origScale;
        }
        else if (pickedAspect == 0.67)
        {
            transform.localPosition = Aspect_0_67.origPosition;
            transform.localScale = Aspect_0_67.origScale;
        }
        else if (pickedAspect == 0.75)
        {
            transform.localPosition = Aspect_0_75.origPosition;
            transform.localScale = Aspect_0_75.origScale;
        }
        else if (pickedAspect == 1.33)
        {
            transform.localPosition = Aspect_1_33.origPosition;
            transform.localScale = Aspect_1_33.origScale;
        }
        else if (pickedAspect == 1.50)
        {
            transform.localPosition = Aspect_1_50.origPosition;
            transform.localScale = Aspect_1_50.origScale;
        }
        else if (pickedAspect == 1.60)
        {
            transform.localPosition = Aspect_1_60.origPosition;
            transform.localScale = Aspect_1_60.origScale;
        }
        else if (pickedAspect == 1.67)
        {
            transform.localPosition = Aspect_1_67.origPosition;
            transform.localScale = Aspect_1_67.origScale;
        }
        else if (pickedAspect == 1.71)
        {
            transform.localPosition = Aspect_1_71.origPosition;
            transform.localScale = Aspect_1_71.origScale;
        }
        else if (pickedAspect == 1.78)
        {
            transform.localPosition = Aspect_1_78.origPosition;
            // An aspect that matches none of these keeps whatever position and scale the object
            // already had.
            transform.localScale = Aspect_1_78.origScale;
        }
    }
}
