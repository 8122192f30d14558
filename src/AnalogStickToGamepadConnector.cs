/*
 * Each frame copies the offset of the AnalogStick found at Start into Gamepad's shared axis.
 */
using UnityEngine;

public class AnalogStickToGamepadConnector : MonoBehaviour {

	private AnalogStick analogStick;

	private void Start() 
	{ 
		analogStick = FindObjectOfType(typeof(AnalogStick)) as AnalogStick;
	}

	private void Update() 
	{
		if(analogStick != null)        
			Gamepad.SetAxis(analogStick.NormalizedAxisValue);
	}
}
