using UnityEngine;

public class LockedByStars : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LoadLevelButton p = transform.parent.GetComponent<LoadLevelButton>();
		if (!SaveGame.isLocked(p.levelNumber)) {
			Destroy(gameObject);
		} else {
			transform.parent.FindChild("FaseBtn").FindChild("Background").gameObject.SetActive(false);
		}
		// Lock cost is read by levelNumber-1, so the table must hold one entry per floor.
		GetComponentInChildren<UILabel>().text = StarLocks.starsToUnlockEachFloor[p.levelNumber-1].ToString();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
