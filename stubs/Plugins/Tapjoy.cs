// Stand-in for the offer-wall ad service: showing the offers is only logged. Not the service.
using UnityEngine;

public class Tapjoy : MonoBehaviour
{
	public static Tapjoy instance;

	void Awake()
	{
		instance = this;
	}

	public void showOffers()
	{
		Debug.Log("Tapjoy offer wall shown");
	}
}
