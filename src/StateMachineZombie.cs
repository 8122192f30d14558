/*
 * Zombie state machine that holds the tuning values, sounds and contact flags its states read.
 * CustomInit runs inside StartStateMachine before the start state is created, so the player, both
 * foot colliders and cached components are ready for states such as zombieAttackState. Trigger
 * contacts with fire, electric wires and burning zombies set one-shot flags that states poll and
 * then clear through touchedFire and touchedElect. The horda flags follow the same set, poll and
 * clear pattern, and msoundState picks which voice clip arrays states play.
 */
using UnityEngine;
using System;


public class StateMachineZombie : StateMachine {
	
	public GameObject target;
	public GameObject targetfoot;
	public GameObject myfoot;
	
	public string TrueStartStateName;
	public bool FirstRise; //if true, then the zombie will if given the order, will rise from the grave
	
	/// <summary>
	/// Distances in world units, compared with the foot-to-foot distance from
	/// CalculateDirectionToJack. The attack state leaves for the hold state once that distance
	/// exceeds ProximidadeParaAtacar plus 0.2, which is 0.8 with the default.
	/// </summary>
	public float ProximidadeParaTentarDarGrab = 1.2f;
	public float ProximidadeParaAtacar = 0.6f;
	public float TempoEntreSequenciade3Socos = 1.5f;
	
	public int chancetoGrab = 30; // Whem started chasing, what's the chance to try a grab, makes that false after a grab attempt
	
	public int chancedeVoltaraIdleAposPerderJackDeVista = 50; // Whem started chasing, what's the chance to come back to idle state, false after or at lost of sight of target
	
	public int chancedenascer = 50;
	public float tempoqueverificachancedenascer = 5.0f;
	public int minimoHPparaFicarTonto = 30;
	public float tempopararecuperar1dehpquandoTonto = 1;
	public int tantoDeHpParaTentarVoltarDosMortos = 30;
	public float tempopararecuperar1dehpquandoMorto = 1;
	
	public int chanceDeVirItemDeVidaQuandoHPJackMenorQue20PorCento = 90;
	public int chanceDeVirItemDeVidaQuandoHPJackMaiorQue20EMenorQue50 = 70;
	public int chanceDeVirItemDeVidaQuandoHPJackMaiorQue50EMenorQue70 = 40;
	public int chanceDeVirItemDeVidaQuandoHPJacMaiorQue70 = 15;
	
	public int chanceDeVirIsolante = 30;
	public int chanceDeVirPower = 10;

	public ComboData[] punchComboAtaqueNormal;
	public ComboData[] punchComboAtaqueGrab;
	
	public bool revives = true;
	public bool pegafogo = true;
	public bool ficaeletrocutado = false;
	
	
	
	public bool changesStatesAtSuperDamage = false;
	public string whichStatesChangesAtSuperDamage = string.Empty;
	
	/// <summary>
	/// Written by the attack state with the damage of the hit that ended it, just before it
	/// switches to zombieLowDamageState.
	/// </summary>
	public Damage lastDamage = Damage.None;
		
	public AudioClip[] atacando_voz;
	public AudioClip[] danoleve_golpe;
	public AudioClip[] danoleve_voz;
	public AudioClip[] rising;
	public AudioClip tonto_estrela;
	public AudioClip[] tonto_voz;
	public AudioClip mordendo;
	public AudioClip[] morrendo_voz;
	public AudioClip morrendo_cai;
	public AudioClip andando;
	public Color mycolortint;
	
	public AudioClip changestatehighdamage;
	public AudioClip[] atacando_voz_modifiedstate;
	public AudioClip[] danoleve_voz_modifiedstate;
	
	public AudioClip[] tonto_modifiedstate;
	public AudioClip[] morrendo_modifiedstate;
	public AudioClip andando_modifiedstate;
	public AudioClip mordendo_modifiedstate;
	
	public AudioClip[] atacando_voz_modifiedstate2;
	public AudioClip[] danoleve_voz_modifiedstate2;
	
	public AudioClip[] tonto_modifiedstate2;
	public AudioClip[] morrendo_modifiedstate2;
	public AudioClip andando_modifiedstate2;
	public AudioClip mordendo_modifiedstate2;
	
	public AudioClip leaving_modifiedstate;
	
	/// <summary>
	/// Set to modified1 on catching fire from a Fogo trigger or on electrocution, and to modified2
	/// when the fire is put out; the attack state chooses among its three atacando_voz arrays by
	/// this value.
	/// </summary>
	public SoundState msoundState;
	
	ZombieCharacter mc;
	tk2dSprite mysspt;
	
	bool shouldGoTohorda=false;
	bool shouldILeaveHorda=false;
	
	bool on_fire=false;
	bool touch_fire=false;
	bool apagado=false;
	
	bool on_elec=false;
	bool touch_elec=false;
	
	/// <summary>
	/// Needs a Player-tagged object with a FootCollider child, and FootCollider and Sprite children
	/// on this object; the normal punch combo is installed before any state runs.
	/// </summary>
	protected override void CustomInit () 
	{
		target = GameObject.FindGameObjectWithTag("Player");
		targetfoot = GameObject.FindGameObjectWithTag("Player").transform.FindChild("FootCollider").gameObject;
		myfoot = this.gameObject.transform.FindChild("FootCollider").gameObject;
		GetComponent<Character>().punchCombo = punchComboAtaqueNormal;
		mc = this.gameObject.GetComponent("ZombieCharacter") as ZombieCharacter;
		
		mysspt = this.transform.FindChild("Sprite").GetComponent("tk2dSprite") as tk2dSprite;

	
	}
	/// <summary>
	/// Exact type match, so only an instance of the named class itself counts.
	/// </summary>
	public bool amIAttacking() {return mCurrentState.GetType() == Type.GetType("zombieAttackState");}
	public bool amIDead() {return mCurrentState.GetType() == Type.GetType("zombieDeadState");}
	
	public Vector3 CalculateDirectionToJack()
	{
		// Depth is zeroed so only the x/y offset between the feet counts toward the magnitude.
		Vector3 mydirection = (targetfoot.collider.bounds.center -myfoot.collider.bounds.center);
		mydirection.z = 0;
		
		return mydirection;
	}
	public float CalculateDirectionToJackonX()
	{
		float mydirection =  Mathf.Abs((targetfoot.collider.bounds.center.x -myfoot.collider.bounds.center.x));
		
		return mydirection;
	}
	
	/// <summary>
	/// The attack state reacts to a pending GoToHorda by refilling HP and switching to
	/// zombiHordaState.
	/// </summary>
	public void GoToHorda() {shouldGoTohorda = true;}
	public bool ShouldIGoToHorda() {return shouldGoTohorda;}
	public void WentToHorda() {shouldGoTohorda = false;}
	
	public void LeaveHorda() {shouldILeaveHorda = true;}
	public bool ShouldILeaveHorda() {return shouldILeaveHorda;}
	public void DidLeaveHorda() {shouldILeaveHorda = false;}
	
	
	
	/// <summary>
	/// Fire and wire contacts take effect only when the zombie can burn or be electrocuted and
	/// isn't already affected, so touch_fire rises once per ignition. Catching fire from a burning
	/// Enemy leaves msoundState unchanged.
	/// </summary>
	void OnTriggerEnter(Collider other) 
	{
		
		if (other.CompareTag("Fogo"))
		{
			if(!on_fire && pegafogo)
			{
				on_fire = true;
				touch_fire = true;
				apagado = false;
				msoundState = SoundState.modified1;
			}
		}
		if (other.CompareTag("FioEletrico"))
		{
			if(!on_elec && ficaeletrocutado)
			{
				on_elec = true;
				touch_elec = true;
				msoundState = SoundState.modified1;
			}
		}
		
		if (other.CompareTag("ExtinguisherFog"))
		{
			extinguishFire();
		}
		
		if (other.CompareTag("Enemy"))
		{
			StateMachineZombie myviewed = other.GetComponent("StateMachineZombie") as StateMachineZombie;
			if(myviewed)
			{
				if(myviewed.isOnFire() && !isOnFire() && pegafogo)
				{
					on_fire = true;
					touch_fire = true;
					apagado = false;				
				}	
			}			
		}
	}
	/// <summary>
	/// A state that acts on these flags calls touchedFire or touchedElect, as the attack state
	/// does, so its reaction runs once per contact.
	/// </summary>
	public bool didTouchFire () {return touch_fire;}
	public bool didTouchElec () {return touch_elec;}
	
	public void touchedFire()
	{
		touch_fire = false;
	}
	
	public void touchedElect()
	{
		touch_elec = false;
	}
	
	public bool isApagado()
	{
		return apagado;
	}
	
	public bool isOnFire()
	{
		return on_fire;
	}
	
	public bool isElect()
	{
		return on_elec;
	}
	
	/// <summary>
	/// Does nothing unless burning. Switches animations to the _apagado suffix, cancels the
	/// repelent, plays Apagando, stops movement and sets apagado until the next ignition; on_elec
	/// is left as is.
	/// </summary>
	public void extinguishFire()
	{
		if(on_fire)
		{
			on_fire = false;
			apagado = true;
			mc.setStand();
			mc.setAnimSuffix("_apagado");
			mc.cancelRepelent();
			mc.playanim("Apagando");
			mc.CeaseMovement();
			
			msoundState = SoundState.modified2;
			
			audio.PlayOneShot(leaving_modifiedstate,AudioListener.volume);
		}		
	}
	
}
