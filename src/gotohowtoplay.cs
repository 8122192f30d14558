/*
 * Opens the Tutorial scene on click; removed at start unless the tutorial was seen.
 */
using UnityEngine;

public class gotohowtoplay : MonoBehaviour {

	void Start () 
	{
		if (!SaveGame.GetEverSawTutorial ()) {
			Destroy(this.gameObject);
		}
	}

	void OnClick(){
				Application.LoadLevel("Tutorial");
	}
}
