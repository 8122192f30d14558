/*
 * Sets time scale back to 1 whenever the assigned LevelLoader raises LevelLoaded, which ends a
 * pause.
 */
using UnityEngine;

public class ResumeOnLoad : MonoBehaviour {

	public LevelLoader levelLoader;

	// Use this for initialization
	void Awake () {
		levelLoader.LevelLoaded += () => {
			UnPauseGame();
		};
	}
	
	void Start () {

	}

	void Update () {
	
	}

	private void UnPauseGame(){
		Time.timeScale =1;
	}

}
