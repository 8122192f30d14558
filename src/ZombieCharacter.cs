using UnityEngine;

/// <summary>
/// The zombie's fighter, driven by the states of its StateMachineZombie; Character.Start runs for
/// it and each frame it keeps its timers and depth.
/// </summary>
public class ZombieCharacter : Character
{
	void Update()
	{
		UpdateTimers();
		UpdateZ();
	}
}
