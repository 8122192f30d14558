using UnityEngine;

public class ChangeDPHSceneButton : MonoBehaviour {
	public DPH_Screen screen;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Loads the chosen screen through the loading screen.
	/// </summary>
	void OnClick() {
		Loading.LoadScreen (screen);
	}
}
