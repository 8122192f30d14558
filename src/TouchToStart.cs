using UnityEngine;

/**
 * Touch to change scene
 */
public class TouchToStart : MonoBehaviour {
	public string nextLevel;
	
	// Update is called once per frame
	void Update () {
		// GetMouseButton is true on every frame the button is held, so LoadLevel can be called
		// again until the level changes.
		if (Input.GetMouseButton(0))
		{
			NextScene();
		}
	}
	
	void NextScene()
	{
		Application.LoadLevel(nextLevel);
	}
}
