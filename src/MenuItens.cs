/*
 * Tracks progress toward two items, power and isolante, each earned after a set number of reward
 * calls. Each tentaGanhar call counts a hit and swaps a ten-frame progress sprite. Reaching the
 * count hides the sprite, resets the counter, marks the item held and shows its button. The first
 * time each item is earned, a help sprite animates, and after a coroutine delay Update fades it
 * out. Hits are ignored while the item is held, and using either item through its button also uses
 * the other.
 */
using UnityEngine;
using System.Collections;
//to add items do menu iten call tentaGanhar when there is a reward

public class MenuItens : MonoBehaviour {
	
	private bool hasPower;
	private bool hasIsolante;
	
	private GUIText power;
	private GUIText isolante;
	
	public UISprite powertexture;
	public UISprite isolantetexture;
	
	private int numeroHitsPower;
	private int numeroHitsIsolante;
	public int numeroHitsParaPower = 30;
	public int numeroHitsParaIsolante = 10;
	
	private bool everGotItemPower;
	private bool everGotItemIsolante;
	
	public UISprite helppower;
	public UISprite helpisolante;
	
	public UISpriteAnimation helppoweranim;
	public UISpriteAnimation helpisolanteanim;
	
	private bool startFadePower;
	private bool startFadeIsolante;
	
	public GameObject buttonPower;
	public GameObject buttonIso;

	// Update is called once per frame
	void Update () {
		
		// Alpha drops 1.5 per second, so a fully opaque help sprite fades in about 0.67 seconds;
		// once set, the flag stays set.
		if(startFadePower) {
			helppower.alpha -= Time.deltaTime * 1.5f;
		}
		if(startFadeIsolante) {
			helpisolante.alpha -= Time.deltaTime * 1.5f;
		}
	}
	
	public void tentaGanharPower() {
		if(!hasPower) {
			numeroHitsPower ++;
			// The frame index is the tenths of the goal reached, minus one. With a goal of 30,
			// hits 1 and 2 give -1 (no frame), hit 3 gives power_0 and hit 30 gives power_9, which
			// is hidden at once.
			int p = (int)(numeroHitsPower / (float)(numeroHitsParaPower) * 10);
			p -= 1;
			if(p >= 0) {
				powertexture.alpha = 1;
				powertexture.spriteName = "power_" + p;
			}
			if(numeroHitsPower == numeroHitsParaPower) {
				if(!everGotItemPower) {
					helppower.enabled = true;
					helppoweranim.Reset();
					StartCoroutine(AcabouAnimHelpPower(1.3f));
				}
				everGotItemPower = true;
				hasPower = true;
				powertexture.alpha = 0;
				numeroHitsPower = 0;
				buttonPower.SetActive(true);
			}
		}
	}
	
	public void tentaGanharIsolante() {
		if(!hasIsolante) {
			numeroHitsIsolante ++;
			int p = (int)(numeroHitsIsolante / (float)(numeroHitsParaIsolante) * 10);
			p -= 1;
			if(p >= 0) {
				isolantetexture.alpha = 1;
				isolantetexture.spriteName = "isolante_" + p;
			}
			if(numeroHitsIsolante == numeroHitsParaIsolante) {
				if(!everGotItemIsolante) {
					helpisolante.enabled = true;
					helpisolanteanim.Reset();
					StartCoroutine(AcabouAnimHelpIsolante(1.3f));
				}
				everGotItemIsolante = true;
				hasIsolante = true;
				isolantetexture.alpha = 0;
				numeroHitsIsolante = 0;
				buttonIso.SetActive(true);
			}
		}
	}
	
	//call from the button, returns true if was possible
	public bool usarPower() {
		// Clearing hasPower before calling usarIsolante ends the mutual calls, because
		// usarIsolante's call back into usarPower then returns false; the isolante result is
		// discarded.
		if(hasPower) {
			hasPower = false;
			buttonPower.SetActive(false);
			usarIsolante ();
			return true;
		}
		return false;
	}
	
	//call from the button, returns true if was possible
	public bool usarIsolante() {
		if(hasIsolante) {
			hasIsolante = false;
			buttonIso.SetActive(false);
			usarPower ();
			return true;
		}
		return false;
	}
	
	IEnumerator AcabouAnimHelpPower(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		startFadePower = true;
	}
	IEnumerator AcabouAnimHelpIsolante(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		startFadeIsolante = true;
	}


}
