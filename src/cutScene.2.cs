/*
 * Plays a slideshow on the attached UITexture, showing each cenas entry for its temposCenas
 * seconds, then loads nextLevel.
 */
using UnityEngine;

public class cutScene : MonoBehaviour {

	UITexture cut;

	public Texture[] cenas;
	public float[] temposCenas;
	float ttl;

	public bool inCutScene = true;

	public string nextLevel;

	public Texture cena1;
	public Texture cena2;
	public Texture cena3;
	public Texture cena4;
	public Texture cena5;

	public Texture cenaAtual;

	float timer = 0;

	int nCena = 0;

	void Start () {
		cut = gameObject.GetComponent<UITexture>();
		cut.enabled = true;

		SetCenaAtual();
	}

	void Update () {

		// A scene switches once Time.time passes its deadline.
		if(Time.time > ttl){SetCenaAtual();}

	}



	void playIntro(){
		if(timer <= 5){
			cenaAtual = cena1;
			return;
		}
		if(timer <= 10){
			cenaAtual = cena2;
			return;
		}
		if(timer >= 10){
			inCutScene = false;
			cut.enabled = false;
			timer = 0;
		}
	}

	/// <summary>
	/// Restarting from outside a cutscene jumps the index to the third scene.
	/// </summary>
	public void playGame(){
		if(!inCutScene){
			inCutScene = true;
			nCena = 2;
		}
		if(timer <= 5){
			cut.enabled = true;
			cenaAtual = cena3;
			return;
		}
		if(timer <= 10){
			cenaAtual = cena4;
			return;
		}
		if(timer <= 15){
			cenaAtual = cena5;
			return;
		}
		if(timer >= 15){
			inCutScene = false;
			cut.enabled = false;
			timer = 0;
			// After the last timed scene, the game starts through Score.
			Score.StartGame(1);
		}
	}

	void SetCenaAtual(){
		// Past the last scene the level loads; temposCenas needs at least as many entries as
		// cenas.
		if(nCena >= cenas.Length){Application.LoadLevel(nextLevel); return;}
		cut.mainTexture = cenas[nCena];
		// For example, a 3 second entry shown at time 10 sets ttl to 13.
		ttl = Time.time + temposCenas[nCena];
		nCena++;
	}


}
