/*
 * Starts the sprite animation from a random start offset between 0 and 1.
 */
using UnityEngine;

public class RandomTimingSpriteAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		tk2dSpriteAnimator sa = GetComponent<tk2dSpriteAnimator>();
		sa.PlayFrom(Random.Range(0f,1f));
	}
}
