using UnityEngine;

public class FloorNumberLabel : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Must sit under a LoadLevelButton; shows its raw number.
		int levelNumber = transform.parent.GetComponent<LoadLevelButton>().levelNumber;
		GetComponent<UILabel>().text = levelNumber.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
