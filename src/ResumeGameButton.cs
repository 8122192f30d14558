using UnityEngine;

public class ResumeGameButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
		(GameObject.FindObjectOfType(typeof(PauseButton)) as PauseButton).Resume();
	}
}
