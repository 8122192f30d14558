using UnityEngine;

public class UnpauseButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
		// Restores normal game speed only; pause panels are left as they are.
		Time.timeScale = 1;
	}
}
