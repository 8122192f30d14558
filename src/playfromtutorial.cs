using UnityEngine;

public class playfromtutorial : MonoBehaviour {

	/// <summary>
	/// Switches to the game screen through Loading instead of LoadLevel.
	/// </summary>
	void OnClick(){
		Loading.LoadScreen(DPH_Screen.Game);
	}

}
