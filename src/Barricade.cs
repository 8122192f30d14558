/*
 * Counts hits on a breakable obstacle and plays a tremble animation scaled to how close it is to
 * breaking. On the final hit it plays the explode clip and sound and spawns the next barricade
 * prefab in its place. Explode hooks the animator's completion event, so once the clip ends either
 * the whole object is destroyed, or the listed colliders are switched and only the sprite object
 * is removed. The exploding flag makes later hits do nothing.
 */
using UnityEngine;

public class Barricade : MonoBehaviour {
	public Transform nextBarricadePrefab;
	public AudioClip explodeAudio;
	public int hitsToDestroy = 3;
	public int numTrembles = 1;
	
	private int hitCount = 0;
	private tk2dSpriteAnimator animator;
	public bool disableColliderInsteadOfDestroy = false;
	public Collider[] todisable;
	public Collider[] toenable;
	public Transform spriteCorrection;
	
	private bool exploding = false;
	
	public event System.Action LevelEnded;

	void Start () {
		animator = transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>();
		if (animator == null) {
			Debug.LogError("No sprite attached to barricade!");	
		}
	}
	
	public void Hit(ComboData c) {
		if (exploding) return;
		
		hitCount++;
		
		if (numTrembles == 1)
			animator.Play("Tremble");
		else {
			// Example: with hitsToDestroy 3 and numTrembles 2, hits 1 and 2 round to n 1 and play
			// "Tremble", and hit 3 gives n 2 and plays "Tremble2". An n of 0 also plays "Tremble".
			float r = (float)hitCount / (float)hitsToDestroy;
			int n = (int)Mathf.Round(r * numTrembles);
			if (n > numTrembles)
				n = numTrembles;
			animator.Play("Tremble" + (n > 1 ? n.ToString() : string.Empty));
		}
		
		if (audio) audio.PlayOneShot(audio.clip, AudioListener.volume);
		
		if (hitCount >= hitsToDestroy) {
			Explode();
		}
	}
	
	void Explode() {
		if (spriteCorrection) {
			transform.Find("Sprite").transform.position = spriteCorrection.position;
		}
		
		animator.AnimationCompleted += ExplodeCompletedHandler;
		animator.Play("Explode");
		
		if (audio) audio.PlayOneShot(explodeAudio, AudioListener.volume);
		
		exploding = true;
		
		InstantiateNext();
	}
	
	void InstantiateNext() {
		if (nextBarricadePrefab) {
			Transform newBarricadeTransform = GameObject.Instantiate(nextBarricadePrefab, transform.position, transform.rotation) as Transform;
			newBarricadeTransform.parent = transform.parent;
		}
	}

	void ExplodeCompletedHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
		if (disableColliderInsteadOfDestroy) {
			foreach (Collider c in todisable) {
				c.enabled = false;
			}
			foreach (Collider c in toenable) {
				c.enabled = true;
			}
			Destroy(animator.gameObject);
		}
		else
			Destroy(gameObject);
	}
}
