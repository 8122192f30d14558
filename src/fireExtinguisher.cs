/*
 * On its first hit, plays its sound and extinguishes each Fogo fire and Enemy zombie within 2.5
 * units of a point 2 units left of it, then shows its first child and plays "ligado". After 4
 * seconds the coroutine hides the child, plays "cabouse" and stops the sound.
 */
using UnityEngine;
using System.Collections;

public class fireExtinguisher : MonoBehaviour {


	bool active = false;
	tk2dSpriteAnimator animator;


	public void Hit(ComboData c) {
		if (!active) {
			audio.Play();
			active = true;
			GameObject[] fogosObjects = GameObject.FindGameObjectsWithTag("Fogo");
			foreach(GameObject fogo in fogosObjects){
				// Example: an extinguisher at x 10 gives a centre of 8, so objects with x strictly
				// between 5.5 and 10.5 are reached.
				if (Mathf.Abs(fogo.transform.position.x - (this.transform.position.x-2)) <2.5f) {
					Fire fogoObj = fogo.GetComponent("Fire") as Fire;
					if (fogoObj) {
						fogoObj.extinguish();
					}
				}
			}
			GameObject[] enemyObjects = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject enemy in enemyObjects){
				if (Mathf.Abs(enemy.transform.position.x - (this.transform.position.x-2)) <2.5f) {
					StateMachineZombie enemyObj = enemy.GetComponent("StateMachineZombie") as StateMachineZombie;
					if (enemyObj) {
						enemyObj.extinguishFire();
					}
				}
			}
			// start extintor animation
			
			transform.GetChild(0).gameObject.SetActive(true);

 			animator = this.gameObject.GetComponent<tk2dSpriteAnimator>();
 			animator.Play("ligado");
 			StartCoroutine(AcabouExtintor(4f));
		}
	}

	IEnumerator AcabouExtintor(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        transform.GetChild(0).gameObject.SetActive(false);
 		animator.Play("cabouse");
		audio.Stop();
    }
}
