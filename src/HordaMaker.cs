/*
 * Moves a horde object sideways at a speed chosen by floor, and flips its direction and scale when
 * Score reports reverse direction. While a player foot collider is inside its trigger it stops.
 * After that foot enters, it walks again only once timerHordaVoltarAAndar seconds have passed and
 * the foot has left. Enemies entering the trigger are queued and admitted one at a time through
 * GoToHorda. A self-restarting coroutine sweeps live zombies that fall far behind the camera,
 * moving some to the horde and destroying others.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HordaMaker : MonoBehaviour 
{
	/// <summary>
	/// Indexed by floor minus one, and floors past the end reuse the last entry. Example: 3 entries
	/// and floor 5 gives index 4, which is out of range, so entry 2 is used.
	/// </summary>
	public float[]  velocidades;
	
	private bool shouldWalk = true;
	public float timerHordaVoltarAAndar = 2.0f;

	private float timeEnteredHorda;

	private float timeHordaVoltarCounter = 0.0f;

	public	float	velocity;
	private Bounds	limits;
	private Renderer	leftMostRenderer;
	private Renderer	rightMostRenderer;
	
	private LinkedList<Collider> zombiesParaEntrar;

	/// <summary>
	/// 0 below floor 20, 1 from floor 20, 2 from floor 27. It sets how many far zombies are
	/// destroyed before one is pulled back.
	/// </summary>
	private int numZumbisSacrificadosAntesDeRecolher = 0;
	private int numZumbisSacrificadosCount = 0;

	void Start()
	{
		if(Score.GetFloor() >= 20)
		{
			numZumbisSacrificadosAntesDeRecolher = 1;
		}

		if(Score.GetFloor() >= 27)
		{
			numZumbisSacrificadosAntesDeRecolher = 2;
		}


		zombiesParaEntrar = new LinkedList<Collider>();

		if(Score.GetFloor() - 1 < velocidades.Length)
		{
			velocity = velocidades[Score.GetFloor() - 1];
		}
		else
		{
			velocity = velocidades[velocidades.Length - 1];
		}

		Vector3 p = transform.position;
		// The horde starts at the right viewport edge, and CalculateLimits and MoveAway then
		// measure and shift it from there.
		p.x = Camera.main.ViewportToWorldPoint(Vector3.one).x;
		transform.position = p;

		// Must run before MoveAway, which reads rightMostRenderer.
		CalculateLimits();

		if(Score.IsReverseDirection())
		{
			Vector3 s = transform.localScale;
			s.x = -s.x;
			transform.localScale = s;
		}

		MoveAway();

		StartCoroutine("recolheZumbis");

		timeHordaVoltarCounter = timerHordaVoltarAAndar;
	}

	/// <summary>
	/// Keeps the renderers with the smallest bounds.min.x and the largest bounds.max.x, this
	/// object's own included. GetMin and GetMax read their bounds live, so they follow the horde as
	/// it moves.
	/// </summary>
	void CalculateLimits()
	{
		Renderer[] rs = GetComponentsInChildren<Renderer>();
		
		if(rs.Length > 0)
		{
			leftMostRenderer = rs[0];
			rightMostRenderer = rs[0];
			for(int i = 1; i < rs.Length; ++i)
			{
				Renderer render = rs[i];
				if(leftMostRenderer.bounds.min.x > render.bounds.min.x)
				{
					leftMostRenderer = render;
				}
				if(rightMostRenderer.bounds.max.x < render.bounds.max.x)
				{
					rightMostRenderer = render;
				}
			}
		}
	}

	void MoveAway()
	{
		Vector3 p = transform.position;
		// The shift is a multiple of the right edge's world x. Example: an edge at x 10 moves the
		// horde 20 left, or 40 right in reverse.
		if(!Score.IsReverseDirection())
			p.x -= rightMostRenderer.bounds.max.x * 2.0f;
		else
		{
			// With an edge at x 10, the horde moves 40 units to the right.
			p.x += rightMostRenderer.bounds.max.x * 4.0f;
		}
		transform.position = p;
	}

	void Update () 
	{
		// The counter is reset only when a foot enters. Start sets it to the timer, so the horde
		// walks from its first frame.
		timeHordaVoltarCounter += Time.deltaTime;

		if(shouldWalk && timeHordaVoltarCounter >= timerHordaVoltarAAndar)
		{
			Vector3 p = transform.position;

			float movement = velocity * Time.deltaTime;

			if(Score.IsReverseDirection())
				movement = -movement;

			p.x += movement;
			transform.position = p;
		}

		// Admits at most one queued zombie per 0.2 seconds, in the order they entered.
		if(Time.time - timeEnteredHorda > 0.2f && zombiesParaEntrar.Count > 0)
		{
			// A zombie destroyed while queued only leaves the queue.
			if(zombiesParaEntrar.First.Value)
			{
				StateMachineZombie z = zombiesParaEntrar.First.Value.gameObject.GetComponent("StateMachineZombie") as StateMachineZombie;
				z.GoToHorda();
			}
				
			zombiesParaEntrar.RemoveFirst();

			timeEnteredHorda = Time.time;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Enemy"))
		{
			// There is no check for an existing entry, so a zombie that leaves and re-enters is
			// queued again.
			zombiesParaEntrar.AddLast(other);
		}
		else if(other.CompareTag("PlayerFootCollision"))
		{
			shouldWalk = false;
			timeHordaVoltarCounter = 0;
		}
	}	

	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Enemy"))
		{
			StateMachineZombie z = other.gameObject.GetComponent("StateMachineZombie") as StateMachineZombie;
			// Called on exit whether or not the zombie was admitted from the queue yet.
			z.LeaveHorda();
		}
		else if(other.CompareTag("PlayerFootCollision"))
		{
			shouldWalk = true;
		}
	}

	public float GetMin()
	{
		return leftMostRenderer.bounds.min.x;
	}

	public float GetMax()
	{
		return rightMostRenderer.bounds.max.x;
	}

	/// <summary>
	/// Waits 5 seconds, sweeps once, then starts itself again, so it runs about every 5 seconds
	/// while the object is active.
	/// </summary>
	IEnumerator recolheZumbis()
	{
		
		yield return new WaitForSeconds(5.0f);
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Camera c = GameObject.FindWithTag("MainCamera").camera;

		foreach(GameObject g in enemies)
		{
			StateMachineZombie smztmp = g.GetComponent<StateMachineZombie>();

			if(smztmp && !smztmp.amIDead())
			{
				if(Score.IsReverseDirection())
				{
					
					Vector3 edgePosition = c.ViewportToWorldPoint(Vector3.one);
					if(g.transform.position.x - edgePosition.x > 7.0f)
					{
						// The count carries over between sweeps. Example: with a limit of 2, the
						// first two far zombies are destroyed, the third is moved to the horde's
						// x, and the count resets. With a limit of 0, every far zombie is moved.
						if(numZumbisSacrificadosCount >= numZumbisSacrificadosAntesDeRecolher)
						{				
							Vector3 v = g.transform.position;
							v.x = transform.position.x;
							g.transform.position = v;
							numZumbisSacrificadosCount = 0;
						}
						else
						{
							++numZumbisSacrificadosCount;
							Destroy(g);
						}
					}


				}
				else
				{
					Vector3 edgePosition = c.ViewportToWorldPoint(Vector3.zero);
	
					if(edgePosition.x - g.transform.position.x > 7.0f)
					{
						if(numZumbisSacrificadosCount >= numZumbisSacrificadosAntesDeRecolher)
						{				
							Vector3 v = g.transform.position;
							v.x = transform.position.x;
							g.transform.position = v;
							numZumbisSacrificadosCount = 0;
						}
						else
						{
							++numZumbisSacrificadosCount;
							Destroy(g);
						}
					}
				}
			}
		}

		StartCoroutine("recolheZumbis");

	}
}
