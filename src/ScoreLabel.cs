using UnityEngine;

public class ScoreLabel : MonoBehaviour {
	// Use this for initialization
	void Start () {
		int levelNumber = transform.parent.GetComponent<LoadLevelButton>().levelNumber;
		// Shows the saved score for the parent button's floor.
		GetComponent<UILabel>().text = SaveGame.GetScore(levelNumber).ToString();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
