/*
 * On Start each fish registers itself with the FishRegister singleton.
 */
using UnityEngine;

public class FishAI : MonoBehaviour
{
	#region MONO_BEHAVIOUR
	void Start()
	{
		FishRegister.instance.RegisterFish(this);
	}
	#endregion
}
