/*
 * Turns an NGUI click into a one-frame press on a Gamepad button, but only when trigger is
 * OnClick.
 */
using UnityEngine;

public class MouseTouch : MonoBehaviour {

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease
	};

	public	Trigger trigger;

	public	Gamepad.Button button = Gamepad.Button.Punch;

	bool pressed;

	void Update()
	{
		if(pressed)
		{
			Gamepad.ButtonPressed(button);
			// Clearing this here makes the next frame send ButtonReleased, so each click reads as
			// a single press.
			pressed = false;
		}
		else
		{
			Gamepad.ButtonReleased(button);
		}
	}

	void OnClick()
	{
		if(enabled)
		{
			if(trigger == Trigger.OnClick)
			{
				pressed = true;
			}
		}
	}
}
