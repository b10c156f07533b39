/*
 * Persistent singleton that, on Awake, creates and initializes one IDToolkit and exposes it
 * through a static field.
 */
using UnityEngine;

public class AndroidStuff : MonoBehaviour
{
	public static AndroidStuff instance;
	public static IDToolkit IDToolkitAndroid = null;  

	
	void Awake()
	{
		Object.DontDestroyOnLoad(gameObject);
		
		instance = this;
		
		IDToolkitAndroid = new IDToolkit();
    	IDToolkitAndroid.init();    
	}
	
	void Start()
	{

	}
}
