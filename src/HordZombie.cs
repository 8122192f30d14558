using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks objects as horde zombies.
/// </summary>
public class HordZombie : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
