/*
 * Uses an inventory item through the GamepadCharacterController on the object named Jack, either
 * on click or by hotkey: 1 for power, 2 for isolante.
 */
using UnityEngine;

public class clickitem : MonoBehaviour {
	
	public itemtype mytype;
	[HideInInspector]
	GamepadCharacterController gpch;

	void Start () 
	{
		// If no object named Jack exists at Start, this throws and gpch stays null.
		gpch = GameObject.Find("Jack").GetComponent("GamepadCharacterController") as GamepadCharacterController;
	}

	void Update ()
	{
		// Every instance of the matching type reacts to the key.
		if (Input.GetKeyDown (KeyCode.Alpha2) && mytype == itemtype.isolante) 
		{
			gpch.UsarItemIsolante ();
		}

		if (Input.GetKeyDown (KeyCode.Alpha1) && mytype == itemtype.power) 
		{
			gpch.UsarItemPower ();
		}
	}
	
	void OnClick(){
		
		if (mytype == itemtype.isolante) 
		{
			gpch.UsarItemIsolante();
		} 
		else if (mytype == itemtype.power) 
		{
			gpch.UsarItemPower();
		}
	}
}
