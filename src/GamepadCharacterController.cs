/*
 * Each frame, unless the character is dead, reads the Gamepad to walk, punch, charge and recover
 * stamina; the two public item methods spend an item from mItens and, only if that succeeds, grant
 * a timed power or an electricity resistance.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the hero from the Gamepad: walking, punching, charging and shaking off tiredness, and
/// the items of the hero's MenuItens.
/// </summary>
public class GamepadCharacterController : BaseCharacterController {

	public float multiplicadorCarrega = 2.0f;
	public float tempoPower = 10.0f;
	public float tempoIsolante = 10.0f;

	void Update()
	{
		if (character.IsDead())
			return;

		character.Walk(Gamepad.GetAxis());

		if (Gamepad.GetButtonDown(Gamepad.Button.Punch))
			character.Punch();

		// While BackPunch is held, Carrega runs every frame; EndCarrega, scaled by
		// multiplicadorCarrega, runs only when the button is reported released and not held.
		if (Gamepad.GetButton(Gamepad.Button.BackPunch))
			character.Carrega();
		else if (Gamepad.GetButtonUp(Gamepad.Button.BackPunch))
			character.EndCarrega(multiplicadorCarrega);

		if (Gamepad.GetButtonDown(Gamepad.Button.Shake))
			character.trytorecoverStamina();
	}

	public void UsarItemPower()
	{
		if (character.mItens.usarPower())
			character.setPower(tempoPower);
	}

	public void UsarItemIsolante()
	{
		if (character.mItens.usarIsolante())
			StartCoroutine(Isolante(tempoIsolante));
	}

	IEnumerator Isolante(float tempo)
	{
		character.setRepelentResist(Repelent.eletricity);
		// The resistance holds for tempo seconds of scaled time, then is cancelled.
		yield return new WaitForSeconds(tempo);
		character.cancelRepelentResist();
	}
}
