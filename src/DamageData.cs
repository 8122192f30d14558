/*
 * Serializable pairing of a damage type with its amount, which defaults to 15.
 */
using UnityEngine;

[System.Serializable]
public class DamageData
{
	public DamageType 	type;
	public float 		damage = 15;
}
