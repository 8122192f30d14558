using UnityEngine;

public class GamePadButton : MonoBehaviour {

	public	Gamepad.Button	buttonType;

	bool pressed;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	/// <summary>
	/// Forwards the NGUI press to Gamepad every frame, as MouseTouch does, so touch buttons read like
	/// keys: down once, then pressed while held, up once, then none.
	/// </summary>
	void Update () 
	{
		if(pressed)
		{
			Gamepad.ButtonPressed(buttonType);
		}
		else
		{
			Gamepad.ButtonReleased(buttonType);
		}
	}

	void OnPress(bool isPressed)
	{
		pressed = isPressed;
	}

	void OnClick()
	{

	}
}
