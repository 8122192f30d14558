/*
 * Runs the grab and bite. On entry it stops the zombie, sets punchCombo to
 * smz.punchComboAtaqueGrab, speed to 0.1 and fator_dano to 1, and subscribes to the animation-end
 * and hit events. Each update runs the shared checks for death, hits, horde, fire and electricity.
 * It leaves for zombieHoldNotAlertState when an animation ends; otherwise it bites once as soon as
 * CanPunch allows. onExit removes both handlers.
 */
using UnityEngine;

public class zombieGrabState : StateObject
	{
		GameObject myobject;
		GameObject target;
		ZombieCharacter mc;
		StateMachineZombie smz;

		/// <summary>
		/// Set by AcabouAnimacao when any animation ends; the animation name is ignored.
		/// </summary>
		bool endedanim;
		/// <summary>
		/// Makes the bite sound and Punch happen only once per grab.
		/// </summary>
		bool bite;
      Damage md = Damage.None;

		public zombieGrabState(){}

		public override void onEnter(GameObject me) {
			myobject = me;

			mc = me.GetComponent<ZombieCharacter>();

			mc.Walk(Vector3.zero);
			mc.CeaseMovement();

			target = GameObject.FindGameObjectWithTag("Player");
			smz = (StateMachineZombie)myobject.GetComponent(typeof(StateMachineZombie));
			mc.AcabouAnimEvent+=AcabouAnimacao;
         mc.TookHit += Hitou;
			mc.punchCombo = smz.punchComboAtaqueGrab;
			mc.velocity=0.1f;
         mc.fator_dano = 1f;
		}

		void AcabouAnimacao(object sender, string anim){
			endedanim = true;
		}

      void Hitou(object sender, ComboData c) {
         md = c.damage;
      }

		public override StateObject onUpdate() {
         if (mc.IsDead()) {
            return new zombieDeadState();
         }
         if (md != Damage.None) {
            smz.lastDamage = md;

            return new zombieLowDamageState();
         }
         if(smz.ShouldIGoToHorda())
         {
            mc.addHP(mc.maxHP);
            return new zombiHordaState();
         } 
         // Unlike the hold states, fire and electricity contact here lead back to chase.
         if (smz.didTouchFire()) {
            smz.touchedFire();
            mc.setStand();
            mc.setRepelent(Repelent.flame);
            mc.setAnimSuffix("_flamejante");
            return new zombieChaseState();
         }

         if (smz.didTouchElec()) {
            smz.touchedElect();
            mc.setStand();
            mc.setRepelent(Repelent.eletricity);
            mc.setAnimSuffix("_eletrificado");
            return new zombieChaseState();
         }

			// Tested before the bite, so a finished animation ends the grab even if no bite has
			// happened yet.
			if(endedanim==true){
				mc.velocity=0.3f;
				return new zombieHoldNotAlertState();
			}
			
         // Until CanPunch returns true the state just waits.
         if (mc.CanPunch()) {
            if (bite == false) {
               switch(smz.msoundState) {
                  case SoundState.normal:
                     myobject.audio.PlayOneShot(smz.mordendo, AudioListener.volume);
                     break;
                  case SoundState.modified1:
                     myobject.audio.PlayOneShot(smz.mordendo_modifiedstate, AudioListener.volume);
                     break;
                  case SoundState.modified2:
                     myobject.audio.PlayOneShot(smz.mordendo_modifiedstate2, AudioListener.volume);
                     break;
               
               }
               
               mc.Punch();
               bite = true;
            }
         }
		 
         return null;
		}

		public override void onExit() {
			mc.AcabouAnimEvent-=AcabouAnimacao;
         mc.TookHit -= Hitou;
		}

	
	
	}
