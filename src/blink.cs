/*
 * Repeatedly flips a chosen component on and off, waiting timeblink seconds between flips.
 */
using UnityEngine;
using System.Collections;

public class blink : MonoBehaviour 
{
	public MonoBehaviour who;

	public float timeblink = 0.5f;

	void Start () 
	{
				StartCoroutine(blk(timeblink));
	}
	
	IEnumerator blk ( float waitTime ) {
						yield return new WaitForSeconds(waitTime);
						who.enabled = !who.enabled;
						// Each pass starts a fresh coroutine and rereads timeblink, so edits apply
						// next cycle.
						StartCoroutine(blk(timeblink));
	}
}
