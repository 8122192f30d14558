/*
 * Attack behaviour entered with the zombie halted, throwing punches in bursts of three while the
 * player stays in reach. Each update checks exits in priority order: death, a received hit, a
 * horda request, fresh fire or electric contact, then distance.
 */
using UnityEngine;
using System;

public class zombieAttackState : StateObject {

	GameObject myobject;
	GameObject target;
	
	ZombieCharacter mc;
	StateMachineZombie smz;
	int numsocos;
	float timecarenciasocos;
	Damage md=Damage.None;
	
	/// <summary>
	/// Hitou is subscribed here and removed in onExit, so hits are recorded only while this state
	/// is active; fator_dano is set to 0.55 on entry.
	/// </summary>
	public override void onEnter(GameObject me)
	{
		myobject = me;
        mc = me.GetComponent<ZombieCharacter>();
		mc.Walk(Vector3.zero);
		mc.CeaseMovement();
		target = GameObject.FindGameObjectWithTag("Player");
		
		numsocos = 0;
		timecarenciasocos = 0;
		smz = myobject.GetComponent<StateMachineZombie>();

		mc.punchCombo = smz.punchComboAtaqueNormal;
		mc.TookHit += new TookHitEventHandler(Hitou);
		
		mc.fator_dano = 0.55f;

	}
	
	/// <summary>
	/// Only remembers the damage; onUpdate acts on it in the next frame.
	/// </summary>
	void Hitou(object sender, ComboData c) {
		md =  c.damage;
	}
	
	
	public override StateObject onUpdate()
	{
		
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
			mc.addHP(mc.maxHP);
			return new zombiHordaState();
		}
		
		if(smz.didTouchFire())
		{
			smz.touchedFire();
			mc.setStand();
			mc.setRepelent(Repelent.flame);	
			mc.setAnimSuffix("_flamejante");
			return new zombieChaseState();
		}
		
		if(smz.didTouchElec())
		{
			smz.touchedElect();
			mc.setStand();
			mc.setRepelent(Repelent.eletricity);	
			mc.setAnimSuffix("_eletrificado");
			return new zombieChaseState();
		}
		
		// Each punch waits for CanPunch. After the third, deltaTime accumulates until it passes
		// 2.2 seconds, and then the counter restarts.
		if(numsocos < 3)
		{
			if(mc.CanPunch())
			{
				switch(smz.msoundState){
					case SoundState.normal:
						if(smz.atacando_voz.Length>0)
						{myobject.audio.PlayOneShot(smz.atacando_voz[UnityEngine.Random.Range(0,smz.atacando_voz.Length)],AudioListener.volume);}
					    break;
					case SoundState.modified1:
						if(smz.atacando_voz_modifiedstate.Length>0)
						{myobject.audio.PlayOneShot(smz.atacando_voz_modifiedstate[UnityEngine.Random.Range(0,smz.atacando_voz_modifiedstate.Length)],AudioListener.volume);}
					    break;
					case SoundState.modified2:
						if(smz.atacando_voz_modifiedstate2.Length>0)
						{myobject.audio.PlayOneShot(smz.atacando_voz_modifiedstate2[UnityEngine.Random.Range(0,smz.atacando_voz_modifiedstate2.Length)],AudioListener.volume);}
					    break;				
				}
				mc.Punch();
				numsocos++;
			}
		}
		else
		{
			timecarenciasocos += Time.deltaTime;
			if(timecarenciasocos>2.2)
			{
				timecarenciasocos = 0;
				numsocos = 0;
			}
		}
		
		if(smz.CalculateDirectionToJack().magnitude > smz.ProximidadeParaAtacar+0.2)
		{	
			return new zombieHoldState();
		}

			return null;
	}
	
	public override void onExit() 
	{
		// A fresh delegate removes the earlier one because delegates compare equal by target and
		// method.
		mc.TookHit -= new TookHitEventHandler(Hitou);
	}
	
	
}
