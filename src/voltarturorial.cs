/*
 * Goes back to the first tutorial page: shows page one and the forward button, hides both page-two
 * variants, play and itself.
 */
using UnityEngine;

public class voltarturorial : MonoBehaviour {

	public GameObject avancar;
	public GameObject tut1;
	public GameObject tut2_web;
	public GameObject tut2_mobile;
	public GameObject play;
	
	void OnClick () 
	{

		avancar.SetActive (true);
		tut1.SetActive (true);
		tut2_mobile.SetActive (false);
		tut2_web.SetActive (false);
		gameObject.SetActive (false);
		play.SetActive(false);
	}
}
