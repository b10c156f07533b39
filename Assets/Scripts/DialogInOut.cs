/*
 * Default dialog transition: always visible and active, visibility requests ignored, Reset only
 * prints a message; subclasses override these and raise the end delegates.
 */
using UnityEngine;

public class DialogInOut : MonoBehaviour
{
	public delegate void delegateInOutEnd();
	public delegateInOutEnd _EvShowingEnd = null;
	public delegateInOutEnd _EvHidingEnd = null;
	
	public virtual bool Visible
	{
		get 
		{
			return true;
		}
		
		set 
		{

		}
	}
	
	public virtual bool IsActive
	{
		get
		{
			return true;
		}
	}
	
	public virtual void Reset()
	{
		print("Metoda niezdefiniowana");
	}
}
