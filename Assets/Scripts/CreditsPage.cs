/*
 * Activates the SendEmail object when the page starts; Options is not used here.
 */
using UnityEngine;

public class CreditsPage : MonoBehaviour {

	public GameObject SendEmail;
	public GameObject Options;
	void Start () {
		SendEmail.SetActive(true);
	} 
}
