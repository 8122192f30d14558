/*
 * Sets seeingjack when any collider enters this trigger and clears it when any leaves.
 */
using UnityEngine;

public class VisaoZumbiCallback : MonoBehaviour {

	public bool seeingjack;
	
	void OnTriggerEnter(Collider other) 
	{
		seeingjack = true;
	}
	void OnTriggerExit(Collider other) 
	{
		seeingjack = false;
	}
	
}
