/*
 * On click, restarts the game at Score's current floor.
 */
using UnityEngine;

public class PlayAgainButton : MonoBehaviour {

	void OnClick (){
	  Score.StartGame(Score.GetFloor());
	}

}
