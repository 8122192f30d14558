/*
 * Returns to MainMenu on click; removed at start unless the tutorial was seen.
 */
using UnityEngine;

public class fechartutorial : MonoBehaviour 
{
	void Start () 
	{
		if (!SaveGame.GetEverSawTutorial ()) {
			Destroy(this.gameObject);
		}
	}

	void OnClick(){
				Application.LoadLevel("MainMenu");
	}
}
