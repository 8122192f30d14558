using UnityEngine;

public class PunchFX : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs an object named "Jack" with a Character component when this starts.
		GameObject.Find("Jack").GetComponent<Character>().PunchHit += HandlePunchHit;
	}

	void HandlePunchHit (RaycastHit hit)
	{
		// Moves the effect to the centre of the collider that was hit before playing.
		transform.position = hit.collider.bounds.center; 
		particleSystem.Play();		
	}



	// Update is called once per frame
	void Update () {
	
	}
}
