using UnityEngine;

public class AmountStarsLabel : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Each floor can earn at most three stars.
		int totalStars = Floor.GetFloorCount() * 3;
		int currentStars = SaveGame.TotalStars;
		GetComponent<UILabel>().text = currentStars + " / " + totalStars;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
