using UnityEngine;

public class GamePadButton : MonoBehaviour {

	public	Gamepad.Button	buttonType;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Forwards NGUI press and release to Gamepad so touch buttons read like keys.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			Gamepad.ButtonPressed(buttonType);
		}
		else
		{
			Gamepad.ButtonReleased(buttonType);
		}
	}

	void OnClick()
	{

	}
}
