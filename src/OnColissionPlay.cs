/*
 * Plays its audio on the first trigger entry only; later entries are ignored.
 */
using UnityEngine;

public class OnColissionPlay : MonoBehaviour {
	
	bool nevermore = false;
	
	void OnTriggerEnter(Collider other){
		if (!nevermore){
			nevermore = true;
			audio.Play();
		}
	}
	
}
