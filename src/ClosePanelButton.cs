using UnityEngine;

public class ClosePanelButton : MonoBehaviour {
	
	public GameObject panelToClose;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Only hides the panel; it is not destroyed.
	/// </summary>
	void OnClick() {
		panelToClose.SetActive(false);
	}
}
