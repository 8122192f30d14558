/*
 * Pauses and resumes play from a UI button. Pause sets time scale to zero, shows the pause screen,
 * hides the HUD objects and makes the analog stick ignore input, and Resume undoes each step. In
 * end-of-game mode, Start instead hides the HUD, blocks input and freezes every Enemy-tagged
 * object without changing the time scale.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public UIPlaySound somPause;
	public GameObject telaPause;
	public GameObject[] objetosHUD;
	bool  isPaused ;
	public AnalogStick anl;
	public bool is_fimgame;
	// Use this for initialization
	void Start () {

		if (is_fimgame){
			PauseFimGame();
		}
		else{
			// This replaces the inspector value with this object's own UIPlaySound, so the
			// assigned value is kept only in end-of-game mode.
			somPause = gameObject.GetComponent<UIPlaySound>();
			isPaused = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public bool GetIsPaused(){
		return isPaused;
	}

	public void OnClick(){
		if (!isPaused ){
			Pause();
		}
	}

	public void PauseFimGame(){
		foreach (var item in objetosHUD){
			item.SetActive(false);
		}
		anl.setignoreinput(true);
		GameObject[] zombies; 
		zombies = GameObject.FindGameObjectsWithTag("Enemy"); 
		foreach( var zombie in zombies){
			zombie.GetComponent<Character>().setStand() ;
			zombie.GetComponent<StateMachineZombie>().enabled =false;
			zombie.GetComponent<Character>().enabled = false;
			zombie.rigidbody.velocity = Vector3.zero ;
		}
			
	}


	public void Pause(){
		Time.timeScale =0;

		isPaused = true;
		somPause.enabled = false;
		telaPause.SetActive(true);
		foreach (var item in objetosHUD){
			item.SetActive(false);
		}
		anl.setignoreinput(true);

	}

	public void Resume(){
		Time.timeScale =1;
		isPaused = false;
		telaPause.SetActive(false);
		foreach (var item in objetosHUD){
			item.SetActive(true);
		}
		anl.setignoreinput(false);
		somPause.enabled = true;

	}

	
}
