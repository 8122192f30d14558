/*
 * Starts the chosen floor when clicked directly or through extraButton, turning levelNumber into a
 * Score floor as floor count minus levelNumber plus one.
 */
using UnityEngine;

public class LoadLevelButton : MonoBehaviour {
	public string sceneName;
	public int levelNumber;
	public GameObject extraButton;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(extraButton).onClick += OnExtraButtonClick;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
		// The button equal to the floor count maps to floor 1 and loads the intro scene without a
		// lock check. Other buttons load only when unlocked.
		if (levelNumber == Floor.GetFloorCount()) {
			Score.SetFloor(Floor.GetFloorCount()-levelNumber+1);
			Application.LoadLevel("intro2");
		}
		else if (!SaveGame.isLocked(levelNumber)) {
			Score.SetFloor(Floor.GetFloorCount()-levelNumber+1);
			Loading.LoadScreen(DPH_Screen.Game);
		}
	}
	
	void OnExtraButtonClick(GameObject sender) {
		OnClick();
	}
}
