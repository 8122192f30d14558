/*
 * Three states of a zombie's state machine: stunned, fast chase toward the player, and waiting to
 * rise. Each onUpdate checks its exits in a fixed order and returns a new state object, or null
 * when none applies. The stun and chase states subscribe to TookHit in onEnter and unsubscribe in
 * onExit; the handler only records the damage, which the next onUpdate turns into a low-damage
 * state. Tuning values and clips come from the StateMachineZombie component on the same object.
 */
using System;
using UnityEngine;

public class zombieStunState : StateObject 
{
	
	StateMachineZombie smz;
	float timerecuperar;
	GameObject myobject;
	ZombieCharacter mc;
		
	Damage md = Damage.None;	
	
	public zombieStunState() : base()
	{
	}
	
	/// <summary>
	/// Stops movement, raises the damage factor to 1.5 while stunned, loops the star sound and
	/// plays one voice line picked for the current sound state.
	/// </summary>
	public override void onEnter(GameObject me)
	{
		myobject = me;
		mc = me.GetComponent<ZombieCharacter>();
		
		mc.Walk(Vector3.zero);
		mc.CeaseMovement();
		// Paired with the removal in onExit so that a finished state stops receiving hits.
		mc.TookHit += Hitou;
	
		smz = myobject.GetComponent<StateMachineZombie>();
	
		mc.playanim("Stun");
		mc.fator_dano = 1.5f;
		
		myobject.audio.clip = smz.tonto_estrela;
		myobject.audio.loop = true;
		myobject.audio.Play();

		switch(smz.msoundState)
		{
		case SoundState.normal:
			if(smz.tonto_voz.Length > 0)
			{
				// The int overload of Random.Range excludes its upper bound, so the length picks
				// any clip in each array.
				myobject.audio.PlayOneShot(smz.tonto_voz[UnityEngine.Random.Range(0, smz.tonto_voz.Length)], AudioListener.volume);
			}
			break;
		case SoundState.modified1:
			if(smz.tonto_modifiedstate.Length > 0)
			{
				myobject.audio.PlayOneShot(smz.tonto_modifiedstate[UnityEngine.Random.Range(0, smz.tonto_modifiedstate.Length)], AudioListener.volume);
			}
			break;
		case SoundState.modified2:
			if(smz.tonto_modifiedstate2.Length > 0)
			{
				myobject.audio.PlayOneShot(smz.tonto_modifiedstate2[UnityEngine.Random.Range(0, smz.tonto_modifiedstate2.Length)], AudioListener.volume);
			}
			break;
		}
	}
	
	private void Hitou(object sender, ComboData c)
	{
		md = c.damage;
	}
	
	public override StateObject onUpdate()
	{
		// Death is checked first, then a recorded hit, horde, fire and electricity, so a hit in
		// the same frame as touching fire leads to the low-damage state.
		if(mc.IsDead())
		{
			return new zombieDeadState();
		}
		
		if(md != Damage.None)
		{			
			smz.lastDamage = md;
			return new zombieLowDamageState();
		}
		
		if(smz.ShouldIGoToHorda())
		{
			mc.addHP ( mc.maxHP );
			return new zombiHordaState();
		}		
		
		if(smz.didTouchFire())
		{
			smz.touchedFire();
			mc.setStand();
			
			mc.setRepelent(Repelent.flame);
			mc.setAnimSuffix("_flamejante");
				
			return new zombieIdleState();
		}
	
		if(smz.didTouchElec())
		{				
			smz.touchedElect();
			mc.setStand();
			
			mc.setRepelent(Repelent.eletricity);
			mc.setAnimSuffix("_eletrificado");

			return new zombieIdleState();				
		}
		
		// HP grows by 1 every tempopararecuperar1dehpquandoTonto seconds; once it exceeds
		// minimoHPparaFicarTonto, the zombie leaves the stun for the hold state.
		timerecuperar+=Time.deltaTime;
		
		if(timerecuperar >= smz.tempopararecuperar1dehpquandoTonto)
		{
			mc.addHP( 1.0f );
			timerecuperar = 0;
		}
		
		if(mc.getHP() > smz.minimoHPparaFicarTonto)
		{
			return new zombieHoldState();
		}
		
		return null;
	}
	
	public override void onExit()
	{
		myobject.audio.Stop();
		mc.TookHit -= Hitou;
	}
}


public class zombieSuperChase : StateObject 
{
	GameObject myobject;
	GameObject target;
	ZombieCharacter mc;
	StateMachineZombie smz;
	bool chancetograb;	
	bool chancetoidle;
	
	float timertryingtofindjack;	
	
	bool firsttick;
	
	bool recalculate;
	
	Damage md = Damage.None;
	
	public zombieSuperChase() : base()
	{
	}
	
	/// <summary>
	/// Sets speed 0.6 toward the player, lowers the damage factor to 0.75 and plays a walking sound
	/// for the current sound state.
	/// </summary>
	public override void onEnter(GameObject me)
	{
		myobject = me;
		mc = me.GetComponent<ZombieCharacter>();
		target = GameObject.FindGameObjectWithTag("Player");

		smz = myobject.GetComponent<StateMachineZombie>();
		
		mc.velocity = 0.6f;
		mc.Walk(smz.CalculateDirectionToJack());
		
		chancetograb = false;
		chancetoidle = false;
		
		mc.TookHit += Hitou;
		
		mc.fator_dano = 0.75f;
		
		switch(smz.msoundState)
		{
		case SoundState.normal:
			myobject.audio.PlayOneShot(smz.andando, AudioListener.volume);
			break;
		case SoundState.modified1:
			myobject.audio.PlayOneShot(smz.andando_modifiedstate, AudioListener.volume);
			break;
		case SoundState.modified2:
			myobject.audio.PlayOneShot(smz.andando_modifiedstate2, AudioListener.volume);
			break;
		}
	}
	
	private void Hitou(object sender, ComboData c)
	{
		md = c.damage;
	}
	
	public override StateObject onUpdate()
	{
		if(!firsttick)
		{
			mc.velocity = 0.6f;
			mc.Walk(smz.CalculateDirectionToJack());
			firsttick = true;
		}
	
		if(mc.IsDead())
		{
			return new zombieDeadState();
		}
		
		if(md != Damage.None)
		{
			smz.lastDamage = md;
			return new zombieLowDamageState();
		}
		
		if(smz.ShouldIGoToHorda())
		{
			mc.addHP ( mc.maxHP ) ;
			return new zombiHordaState();
		}
		
		if(smz.didTouchFire())
		{
			smz.touchedFire();
			mc.setStand();
			
			mc.setRepelent(Repelent.flame);
			mc.setAnimSuffix("_flamejante");
			
			// Returning a fresh chase restarts it with its timers and grab roll cleared, now with
			// the fire look.
			return new zombieSuperChase();
		}
	
		if(smz.didTouchElec())
		{				
			smz.touchedElect();
			mc.setStand();
			
			
			mc.setRepelent(Repelent.eletricity);
			mc.setAnimSuffix("_eletrificado");
			
			return new zombieSuperChase();
		}
		
		timertryingtofindjack += Time.deltaTime;
		
		Vector3 tj = smz.CalculateDirectionToJack();
		
		// The grab roll happens only once per chase, when the player first comes within grab range
		// but is still outside attack range.
		if(tj.magnitude <= smz.ProximidadeParaTentarDarGrab && tj.magnitude > smz.ProximidadeParaAtacar)
		{
			if(!chancetograb)
			{
				chancetograb = true;
				
				// Range(0,99) gives 0 to 98, so a chancetoGrab of 30 grabs on 30 of 99 values;
				// when isApagado or isOnFire is true, the grab always happens.
				if(UnityEngine.Random.Range(0,99) < smz.chancetoGrab || smz.isApagado() || smz.isOnFire())
				{
					mc.velocity = 0.3f;
					return new zombieGrabState();
				}
			}
		}
		
		// An attack needs the player within attack range and nearly level, at most 0.065 apart
		// vertically.
		if(tj.magnitude < smz.ProximidadeParaAtacar && Mathf.Abs(tj.y) <= 0.065f )
		{
			mc.velocity = 0.3f;
			
			// se o cara perdeu o grab ele tem que ir pro estado apropriado
			if(smz.isApagado() || smz.isOnFire())
			{
				return new zombieGrabState();	
			}
			
			return new zombieAttackState();
		}
		
		// After 2 seconds the direction is recalculated once; after 4 seconds the chase gives up
		// and the zombie holds.
		if(timertryingtofindjack > 2.0f)
		{
			if(!recalculate)
			{
				recalculate = true;
				mc.Walk(smz.CalculateDirectionToJack());
			}
		}
		
		if(timertryingtofindjack > 4.0f)
		{
			mc.velocity = 0.3f;
			return new zombieHoldState();	
		}

		return null;
	}
	
	public override void onExit()
	{
		mc.TookHit -= Hitou;
	}
}


public class zombieTentantoNascer : StateObject 
{	
	StateMachineZombie smz;
	float timer;	
	
	public zombieTentantoNascer() : base()
	{
	}
	
	public override void onEnter(GameObject me)
	{	
		smz = me.GetComponent<StateMachineZombie>();
	}
	
	public override StateObject onUpdate()
	{				
		// timer starts at 0, so the first update already rolls; each failed roll waits
		// tempoqueverificachancedenascer before the next one.
		timer -= Time.deltaTime;
		
		if (timer <= 0)
		{
	        // A success puts out any fire before the rising state begins.
	        if (UnityEngine.Random.Range(0,99) < smz.chancedenascer)
	        {
				smz.extinguishFire();
	            return new zombieRisingState();
	        }
	        
	        timer = smz.tempoqueverificachancedenascer;
		}
		
		return null;
	}
	
	public override void onExit()
	{}
}
