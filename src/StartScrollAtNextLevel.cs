/*
 * Eases the vertical scroll bar each frame toward the first unlocked level, which Start finds by
 * counting up from 1. It stops for good once the scroll view is pressed.
 */
using UnityEngine;

public class StartScrollAtNextLevel : MonoBehaviour {
	public UIGrid grid;
	
	private UIScrollBar scrollBar;
	private UIScrollView panel;
	private float timer;
	public float animationSpeed = 1f;
	private int levelLocked = 1;
	
	// Use this for initialization
	void Start () {
		scrollBar = GetComponent<UIScrollView>().verticalScrollBar;
		panel = GetComponent<UIScrollView>();
		while (SaveGame.isLocked(levelLocked)) {
			levelLocked++;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (panel.MPressed) {
			enabled = false;
		}
		
		timer += Time.deltaTime;
		if (levelLocked != 0 && scrollBar != null) {
			// With 10 floors and level 3 as the first unlocked, the target is (10-3+2)/10 = 0.9.
			scrollBar.scrollValue = Mathf.Lerp(scrollBar.scrollValue, (float)(Floor.GetFloorCount()-levelLocked+2)/Floor.GetFloorCount(), Time.deltaTime * animationSpeed);
		}
	}
}
