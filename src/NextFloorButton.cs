using UnityEngine;

public class NextFloorButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable() {
		// Hides itself when the floor after this one is still locked.
		if (SaveGame.isLocked(Floor.GetFloorCount()-Score.GetFloor())) {
			Destroy(gameObject);
		}
	}
	
	void OnClick() {
		// Saves the unlock and moves on.
		Score.NextFloor();
	}
}
