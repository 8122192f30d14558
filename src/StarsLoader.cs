/*
 * Fills its UIGrid with one star prefab per star saved for the parent button's level, resetting
 * each star's scale after parenting. It then lays the stars out with Reposition.
 */
using UnityEngine;

public class StarsLoader : MonoBehaviour {
	private LoadLevelButton loadLevelButton;
	private UIGrid grid;
	
	public GameObject starPrefab;
	
	// Use this for initialization
	void Start () {
		loadLevelButton = transform.parent.GetComponent<LoadLevelButton>();
		grid = GetComponent<UIGrid>();
		
		int starsEarnedForThisLevel = SaveGame.GetStars(loadLevelButton.levelNumber);
		
		for (int i = 0; i < starsEarnedForThisLevel; i++) {
			GameObject star = GameObject.Instantiate(starPrefab) as GameObject;
			star.transform.parent = transform;
			star.transform.localScale = Vector3.one;
		}
		grid.Reposition();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
