/*
 * Plays the door animation once, when a collider first enters its trigger, and reacts to named
 * frame events in that clip. One event spawns the prefab at the hidden placeholder's position and
 * rotation under the same parent, then raises ZombieSpawned with the new object's Character. The
 * others play the glass-smash and handle sounds. The placeholder is hidden at Start and serves
 * only as a spawn marker.
 */
using UnityEngine;

public class DoorZombie : MonoBehaviour {
	public Transform prefab;
	public Transform placeholder;
	public float distanceTrigger;
	public AudioClip glassSmashAudio;
	public AudioClip handlerOpenAudio;
	
	private tk2dSpriteAnimator animator;
	
	private bool opened = false;
	
	public event System.Action<Character> ZombieSpawned;

	// Use this for initialization
	void Start () {
		animator = transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>();
		if (animator == null) {
			Debug.LogError("No sprite attached to character!");	
		}
		
		animator.AnimationEventTriggered += AnimationEventHandler;
		
		placeholder.gameObject.SetActive(false);
	}
	
	void AnimationEventHandler(tk2dSpriteAnimator animator,
		tk2dSpriteAnimationClip clip, int frameNum) {
		switch(clip.frames[frameNum].eventInfo) {
		case "SpawnZombie":
			SpawnZombie();
			break;
		case "GlassSmash":
			audio.PlayOneShot(glassSmashAudio, AudioListener.volume);
			break;
		case "HandlerOpen":
			audio.PlayOneShot(handlerOpenAudio, AudioListener.volume);
			break;
		}
	}
	
	void SpawnZombie() {
		Transform newCharTransform = GameObject.Instantiate(prefab, placeholder.position, placeholder.rotation) as Transform;
		newCharTransform.parent = transform.parent;
		
		if (ZombieSpawned != null) {
			ZombieSpawned(newCharTransform.gameObject.GetComponent<Character>());
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (!opened) {
			animator.Play();
			opened = true;
		}
	}
}
