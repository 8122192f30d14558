/*
 * On its first hit, plays its audio and, for every object tagged Fogo, Sprinkler or Enemy in the
 * scene, calls extinguish, activateSprinkler or extinguishFire on the matching component. The
 * active flag stops later hits from repeating this.
 */
using UnityEngine;

public class FireAlarm : MonoBehaviour {

	bool active = false;

	public void Hit(ComboData c) {
		if (!active) {
			audio.Play();
			active = true;
			GameObject[] fogosObjects = GameObject.FindGameObjectsWithTag("Fogo");
			foreach(GameObject fogo in fogosObjects){
				// Tagged objects without the component are skipped.
				Fire fogoObj = fogo.GetComponent("Fire") as Fire;
				if (fogoObj) {
					fogoObj.extinguish();
				}
			}
			GameObject[] sprinklerObjects = GameObject.FindGameObjectsWithTag("Sprinkler");
			foreach(GameObject sprinkler in sprinklerObjects) {
				Sprinkler obj = sprinkler.GetComponent("Sprinkler") as Sprinkler;
				if (obj) {
					obj.activateSprinkler();
				}
			}
			GameObject[] enemyObjects = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject enemy in enemyObjects){
				StateMachineZombie enemyObj = enemy.GetComponent("StateMachineZombie") as StateMachineZombie;
				if (enemyObj) {
					enemyObj.extinguishFire();
				}
			}
		}
	}
}
