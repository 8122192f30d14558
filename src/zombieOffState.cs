/*
 * Keeps a zombie dormant until CalculateDirectionToJackonX returns less than 4, then switches to
 * zombieIdleState. On leaving, it activates each direct child of the zombie's transform.
 */
using UnityEngine;

public class zombieOffState : StateObject{

	StateMachineZombie smz;

	public zombieOffState(){}
	
	public override void onEnter(GameObject me) {
		smz = (StateMachineZombie)me.GetComponent(typeof(StateMachineZombie));
	}

	public override StateObject onUpdate() {
		if (smz.CalculateDirectionToJackonX() < 4) {
			return new zombieIdleState();
		}
		return null;
	}
	public override void onExit() {
		foreach (Transform child in smz.transform) {
			child.gameObject.SetActive(true);
		}
	}
}
