using UnityEngine;

/// <summary>
/// Because of ExecuteInEditMode, ticking CLEAR in the inspector wipes all PlayerPrefs, and the flag
/// then clears itself.
/// </summary>
[ExecuteInEditMode]
public class ClearPlayerPrefs : MonoBehaviour {
	public bool CLEAR = false;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI () 
	{
		if (CLEAR)
		{
			SaveGame.DeleteAll();
		}
		
		CLEAR = false;
	}
}
