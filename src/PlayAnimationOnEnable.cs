/*
 * Plays the sprite animation whenever the object is enabled. If repeat is set, it replays it every
 * everyXSeconds, because each coroutine starts the next one.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimationOnEnable : MonoBehaviour {
	public bool repeat;
	public float everyXSeconds = 4f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable() {
		GetComponent<tk2dSpriteAnimator>().Play();
		if (repeat)
			StartCoroutine(repeatanim(everyXSeconds));
	}
	
	IEnumerator repeatanim(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        GetComponent<tk2dSpriteAnimator>().Play();
		StartCoroutine(repeatanim(everyXSeconds));
    }
}
