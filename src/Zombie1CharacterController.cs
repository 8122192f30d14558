/*
 * Simple zombie AI: punches when the player's collider center is within attackThreshold, and picks
 * a new walk direction every reactionTime seconds, walking that way every frame in between.
 */
using UnityEngine;

public class Zombie1CharacterController : MonoBehaviour {

	// Time to wait before making another decision when you're far away from jack
	private float reactionTimer;
	private float reactionTime = 1.0f;
	
	// Keep an eye to jack
	private GameObject target;
	private Character character;
	
	private Vector3 currentDirection = Vector3.zero;
	
	public float attackThreshold = 0.4f;
	
	void Start ()
	{
		character = GetComponent<Character>();
		if (character == null)
		{
			Debug.LogError("No character attached to character controller!");
		}

		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	void Update () 
	{
		if (character.IsDead())
		{
			return;
		}
		
		reactionTimer -= Time.deltaTime;
		
		Vector3 distance = target.collider.bounds.center - collider.bounds.center;
		distance.z = 0;

		if (distance.magnitude < attackThreshold)
		{
			// Attack
			if (character.CanHit()) 
			{
				character.Punch();
			}
		}
		
		if (reactionTimer <= 0)
		{
			currentDirection = CalculateDirectionWhenFarAway(); 				
			// Adding rather than resetting keeps the cadence steady when a frame overshoots; since
			// the timer starts at 0, the first frame already chooses a direction.
			reactionTimer += reactionTime;
		}
		
		character.Walk(currentDirection);		
	}
	
	Vector3 CalculateDirectionWhenFarAway()
	{
		Vector3 dist = target.collider.bounds.center - collider.bounds.center;
		
		bool right = dist.x >= 0;
		
		// Watch for range of attack
		if (right)
		{
			dist.x = target.transform.collider.bounds.min.x - collider.bounds.max.x;
		}
		else
		{
			dist.x = target.transform.collider.bounds.max.x - collider.bounds.min.x;
		}
		
		// Remove z-axis component
		dist.z = 0;
		dist.y *= Random.Range(1.0f, 10.0f);
		
		// Any negative result, or one under 0.5, is replaced with a random value from -1 to 1; for
		// example, 0.1 scaled by 3 gives 0.3 and is replaced.
		if ( dist.y < 0.5f )
		{
			dist.y = Random.Range(-1.0f, 1.0f);
		}			
		
		dist.x *= Random.Range(1.0f, 0.5f);
		return dist;	
	}
}
