/*
 * On click, opens level selection, or the intro on the first play.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {

	void OnClick () {
		if(SaveGame.GetEverPlayed()){
		 Application.LoadLevel("LevelSelect");
		}else{
		  SaveGame.SetEverPlayed();
			Application.LoadLevel("intro2");
		}
	
	}
	
	
}
