using UnityEngine;

public class SpringPositionAdjuster : MonoBehaviour 
{
	public SpringPosition sp;

	// Use this for initialization
	void Start ()
	{
		int i = 0;
		// Counts unlocked floors from the top down until a locked one.
		while( i < Floor.GetFloorCount () && !SaveGame.isLocked ( Floor.GetFloorCount () - i ) )
		{
			i++;
		}

		// 165 units per floor, e.g. i=5 gives y=-330.
		sp.target = new Vector3 (0.0f, (i-3) * (-165.0f), -800.0f);
		sp.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
