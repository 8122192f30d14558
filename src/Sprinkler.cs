using UnityEngine;

public class Sprinkler : MonoBehaviour {
	/// <summary>
	/// Only plays the spray clip; putting out fires is done by the alarm.
	/// </summary>
	public void activateSprinkler() {
		// executa a animação da fumacinha
		tk2dSpriteAnimator sprinklerAnimator =
			this.gameObject.GetComponent<tk2dSpriteAnimator>();
 		sprinklerAnimator.Play("esguichando");
	}
}
