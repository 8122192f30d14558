/*
 * Marks a spawn point that instantiates prefab under the same parent and then destroys itself,
 * either in Awake or, if late, when Spawn is called. With no prefab but a name, a late placeholder
 * moves the named object to y -100 and pauses it, and Spawn later moves it here and resumes it.
 */
using UnityEngine;

public class Placeholder : MonoBehaviour {
	public Transform prefab;
	public bool late = false;
	public string name = string.Empty;
	
	void Awake() {
		if (late) {
			gameObject.SetActive(false);
			
			// hide other thingy
			if (prefab == null && name != string.Empty) {
				Transform t = GameObject.Find(name).transform;
				Vector3 p = t.position;
				p.y = -100;
				t.position = p;
				t.SendMessage("Pause");
			}
		} else {
			Spawn();
		}
	}
	
	public void Spawn() {
		if (prefab) {
			Transform newCharTransform = GameObject.Instantiate(prefab, transform.position, transform.rotation) as Transform;
			newCharTransform.parent = transform.parent;
		} else if (name != string.Empty) { // desesconde p/ fantasma aparecer
			Transform t = GameObject.Find(name).transform;
			t.position = transform.position;
			t.SendMessage("Resume");
		}
		Destroy(gameObject);
	}
}
