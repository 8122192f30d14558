using UnityEngine;

public class playfromtutorial : MonoBehaviour {

	/// <summary>
	/// Marks the tutorial as seen, then switches to the game screen through Loading instead of
	/// LoadLevel.
	/// </summary>
	void OnClick(){
		SaveGame.SetEverSawTutorial();
		Loading.LoadScreen(DPH_Screen.Game);
	}

}
