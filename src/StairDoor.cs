using UnityEngine;

public class StairDoor : MonoBehaviour {
	public event System.Action LevelEnded;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Hides the arrow for the current direction, then raises LevelEnded for listeners.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (Score.IsReverseDirection()) {
			GameObject obj = GameObject.Find("setaLeft");
			if(obj)
				obj.SetActive(false);
		} else {
			GameObject obj = GameObject.Find("setaRight");
			if(obj)
				obj.SetActive(false);
		}
		if (LevelEnded != null) {
			LevelEnded();
		}
	}
}
