/*
 * Fills a starting group by cloning the first child, with the count chosen by floor and clamped to
 * the array's last entry; a count of zero hides that child.
 */
using UnityEngine;

public class InitialHord : MonoBehaviour {

	public	int[]	numZombiesinitial;


	public void Start()
	{

		int numZombies;
		if(Score.GetFloor() - 1 < numZombiesinitial.Length)
		{
			numZombies = numZombiesinitial[Score.GetFloor() - 1];
		}
		else
		{
			numZombies = numZombiesinitial[numZombiesinitial.Length - 1];
		}

		if(numZombies > 0)
		{
			Vector3 v = transform.GetChild(0).transform.position;
			
			// Makes numZombies minus 1 clones, since the child itself counts as one. x drifts
			// cumulatively by -0.5 to 1 per clone, and y is drawn between -0.95 and -0.5.
			for(int i = 0; i < numZombies - 1; i++)
			{
				v.y = Random.Range(-0.5f, -0.95f);
				v.x += Random.Range(-0.5f, 1f);
				Instantiate(transform.GetChild(0), v, Quaternion.identity);
			}
		}
		else
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	
}
