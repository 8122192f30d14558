/*
 * Shows the sprite while its animation plays and hides it each frame once the animation stops.
 * Anima makes the sprite visible and restarts the animation. starAnimCoroutine schedules one
 * replay after five seconds. Its flag stays set after the replay, so a new replay needs
 * cancelAnimCoroutine first.
 */
using UnityEngine;
using System.Collections;

public class Setinha : MonoBehaviour {

	UISpriteAnimation myanimation;
	UISprite spt;
	public bool animatesOnStart =true ;

	bool coroutineExists;
	// Use this for initialization
	void Start () {

		myanimation = GetComponent<UISpriteAnimation>() ; 
		spt = GetComponent<UISprite>();
		if (animatesOnStart){
			Anima();
		}
	

	}
	
	// Update is called once per frame
	void Update () {
		if (!myanimation.isPlaying){
			spt.enabled = false;
		}
	}

	public void Anima(){
		spt.enabled = true; 
		myanimation.Reset();
	}

	public void starAnimCoroutine(){
		if (! coroutineExists ){
			coroutineExists = true;
			StartCoroutine("animaSeta");
		}

	}


	public void cancelAnimCoroutine(){
		StopAllCoroutines();
		coroutineExists =false;
		spt.enabled = false;
	}


	IEnumerator animaSeta() {
        yield return new WaitForSeconds(5);
        Anima();  
    }



}
