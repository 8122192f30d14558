using UnityEngine;

public class RestartButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
		// Reloads the current floor directly, with the transition flag set.
		Score.StartGame(Score.GetFloor());
	}
}
