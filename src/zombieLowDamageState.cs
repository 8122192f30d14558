/*
 * Plays a zombie's reaction to a light hit. On entry it stops the zombie and flips it when its x
 * scale has the same sign as the player's. It then plays a voice clip and a hit clip. On a Super
 * hit with changesStatesAtSuperDamage set, it also plays a state-change sound and queues an
 * animation suffix. When the reaction animation ends, the zombie goes to zombieStunState if HP is
 * then below minimoHPparaFicarTonto, and to zombieChaseState otherwise. A new hit restarts this
 * state.
 */
using UnityEngine;


public class zombieLowDamageState : StateObject
	{
		GameObject target;
		ZombieCharacter mc;
		StateMachineZombie smz;
		bool endedanim;
		bool tonto;
		bool shouldAddSuffix;
       
       Damage md = Damage.None;

		public zombieLowDamageState(){}

		public override void onEnter(GameObject me) {
			cs = me;

			mc = me.GetComponent<ZombieCharacter>();
			
			mc.Walk(Vector3.zero);
			mc.CeaseMovement();

			target = GameObject.FindGameObjectWithTag("Player");
			// The XOR is false when both x scales have the same sign, and then the zombie's x
			// scale and looking x are negated. Example: player 1, zombie 1 gives false XOR false,
			// so the zombie becomes -1.
			if(!(target.transform.localScale.x<0^me.transform.localScale.x<0)){
				Vector3 va = me.transform.localScale;
				va.x*=-1;
				me.transform.localScale=va;

				Vector3 v  = mc.looking;
				v.x*=-1;
				mc.lookto(v);
				
			}
			smz = (StateMachineZombie)cs.GetComponent(typeof(StateMachineZombie));
			mc.AcabouAnimEvent+=AcabouAnimacao;
         mc.TookHit += Hitou;
         mc.fator_dano = 1f;
         switch(smz.msoundState) {
           case SoundState.normal:
             if(smz.danoleve_voz.Length>0) {
              cs.audio.PlayOneShot(smz.danoleve_voz[Random.Range(0,smz.danoleve_voz.Length)], AudioListener.volume);
             }
             break;
           case SoundState.modified1:
             if(smz.danoleve_voz_modifiedstate.Length>0) {
              cs.audio.PlayOneShot(smz.danoleve_voz_modifiedstate[Random.Range(0,smz.danoleve_voz_modifiedstate.Length)], AudioListener.volume);
             }
             break;
           case SoundState.modified2:
             if(smz.danoleve_voz_modifiedstate2.Length>0) {
               cs.audio.PlayOneShot(smz.danoleve_voz_modifiedstate2[Random.Range(0,smz.danoleve_voz_modifiedstate2.Length)], AudioListener.volume);
             }
             break;
          }
        if(smz.danoleve_golpe.Length>0) {
            cs.audio.PlayOneShot(smz.danoleve_golpe[Random.Range(0,smz.danoleve_golpe.Length)], AudioListener.volume);
        }
          // The flag is cleared, so this branch runs at most once per zombie.
          if (smz.lastDamage == Damage.Super && smz.changesStatesAtSuperDamage) {
            cs.audio.PlayOneShot(smz.changestatehighdamage, AudioListener.volume);
            smz.changesStatesAtSuperDamage = false;
				mc.setAnimSuffixForNextAnimation(smz.whichStatesChangesAtSuperDamage);

         }

		}

		/// <summary>
		/// The stun decision uses the HP at the moment the animation ends.
		/// </summary>
		void AcabouAnimacao(object sender, string anim){
			endedanim = true;
			if(mc.getHP()<smz.minimoHPparaFicarTonto){
				tonto = true;
			}

		}

      void Hitou(object sender, ComboData c) {
	  	 md = c.damage;
	  }

		public override StateObject onUpdate() {
			if (mc.IsDead()) {
            return new zombieDeadState();
         }
         // A new hit re-enters this state, replaying the sounds and animation with lastDamage
         // updated.
         if(md != Damage.None){
            smz.lastDamage = md;

            return new zombieLowDamageState();
         }
         
         if(smz.ShouldIGoToHorda()) 
         {
            mc.addHP(mc.maxHP);
            return new zombiHordaState();
         }
         if (smz.didTouchFire()) {
            smz.touchedFire();
            mc.setStand();
            mc.setRepelent(Repelent.flame);
            mc.setAnimSuffix("_flamejante");
            return new zombieIdleState();
         }

         if (smz.didTouchElec()) {
            smz.touchedElect();
            mc.setStand();
            mc.setRepelent(Repelent.eletricity);
            mc.setAnimSuffix("_eletrificado");
            return new zombieIdleState();
         }

			// tonto matters only once endedanim is set.
			if(endedanim){
				if(tonto){
					return new zombieStunState();
				} else {
					return new zombieChaseState();
				}
			}
			
		return null;
		}

		public override void onExit() {
			
			mc.AcabouAnimEvent-=AcabouAnimacao;
         mc.TookHit -= Hitou;
		}


	}
