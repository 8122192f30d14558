using UnityEngine;

public class ChangeSceneButton : MonoBehaviour {
	public string sceneName;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Loads the scene by name directly, without the loading screen.
	/// </summary>
	void OnClick() {
		Application.LoadLevel(sceneName);
	}
}
