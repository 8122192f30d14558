/*
 * Fades a damage sprite from opaque to invisible over tempoDeDecaimento seconds after each Damage
 * call.
 */
using UnityEngine;

public class DamageFeedbackController : MonoBehaviour {
	public float tempoDeDecaimento = 3f;
	private float alpha;
	private float tempoCounter;
	
	private UISprite damageFeed;
	
	public void Start () 
	{
		damageFeed = GetComponent("UISprite") as UISprite;
		
		// Starting the counter at the full decay time keeps the sprite invisible until the first
		// hit.
		tempoCounter = tempoDeDecaimento;
	}

	
	public void Update () 
	{	
		tempoCounter+=Time.deltaTime;
		
		alpha = 1-(tempoCounter/tempoDeDecaimento);
		
		damageFeed.alpha = alpha;
	}
	
	public void Damage()
	{
		tempoCounter = 0;
	}
}
