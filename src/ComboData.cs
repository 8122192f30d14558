/*
 * Serializable settings for one combo move: animation, damage kind, cooldown, reach, movement of
 * attacker and target, and stamina cost.
 */
using UnityEngine;

[System.Serializable]
public class ComboData
{
	public string 	animation;
	public Damage 	damage;
	public float 	coolDown;
	public bool 	isEnvironmentalDamage;
	public int 		damagepoints = 10;
	public float 	range = 0.65f;
	public Vector3 	move = Vector3.zero;
	public Vector3 	moveEnemy = Vector3.zero;
	public int 		staminaCost = 10;
}
