using UnityEngine;

/// <summary>
/// The hero's fighter, driven by GamepadCharacterController. His death loads the game over and
/// every hit makes the damage feedback flash.
/// </summary>
public class HeroCharacter : Character
{
	protected override void CustomInit()
	{
		Died += (character) => Score.GameOver();
		TookHit += (character, comboData) => {
			DamageFeedbackController feedback = FindObjectOfType(typeof(DamageFeedbackController)) as DamageFeedbackController;
			if (feedback != null)
				feedback.Damage();
		};
	}

	void Update()
	{
		UpdateTimers();
		UpdateZ();
	}
}
