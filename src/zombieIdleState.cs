/*
 * Makes a zombie wander. On entry it walks either in a random direction (70 of 99 rolls) or toward
 * the player, plays a walk sound chosen by msoundState and starts a 2.5 second timer. Each update
 * runs the shared checks, switches to chase when vision sees the player, and goes to
 * zombieHoldState when the timer runs out. zombieHoldState returns here when its own timer runs
 * out, so the two states alternate while the player is unseen.
 */
using UnityEngine;


public class zombieIdleState : StateObject {
		
		GameObject myobject;
		GameObject target;

		ZombieCharacter mc;
		float reactionTimer;
		float reactionTime = 2.5f;
		VisaoZumbiCallback v;
		StateMachineZombie smz;
      Damage md = Damage.None;

		public zombieIdleState(){}

		public override void onEnter(GameObject me) {
			myobject = me;

			mc = me.GetComponent<ZombieCharacter>();
         mc.TookHit += Hitou;
			target = GameObject.FindGameObjectWithTag("Player");
			smz = (StateMachineZombie)myobject.GetComponent(typeof(StateMachineZombie));
			// The int Random.Range(0,99) gives 0 to 98, so values 0 to 69 (70 of 99) pick a random
			// walk.
			if(UnityEngine.Random.Range(0, 99)<70){
				mc.Walk(AndarAleatorio());
			} else {
				mc.Walk(smz.CalculateDirectionToJack());
			}
			reactionTimer = reactionTime;

			Transform v_t = myobject.transform.Find("VisaoCollider");
			if(v_t)
				v = v_t.GetComponent<VisaoZumbiCallback>();

            mc.fator_dano = 1f;

         switch(smz.msoundState) {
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

	  void Hitou(object sender, ComboData c) {
	  	md = c.damage;
	  }

		public override StateObject onUpdate() {
         if (mc.IsDead()) {
            return new zombieDeadState();
         }
         if(md != Damage.None){
            smz.lastDamage = md;

            return new zombieLowDamageState();
         }

			if(smz.ShouldIGoToHorda()) {
                     mc.addHP(mc.maxHP);
                     return new zombiHordaState();
            }
			
         if (smz.didTouchFire()) {
            smz.touchedFire();
            mc.setStand();
            mc.setRepelent(Repelent.flame);
            mc.setAnimSuffix("_flamejante");
            // Re-entering idle runs onEnter again, giving a new walk direction and a fresh timer.
            return new zombieIdleState();
         }

         if (smz.didTouchElec()) {
            smz.touchedElect();
            mc.setStand();
            mc.setRepelent(Repelent.eletricity);
            mc.setAnimSuffix("_eletrificado");
            return new zombieIdleState();
         }
			// Vision is tested before the timer, so seeing the player wins over the timer running
			// out on the same frame.
			if(v) {
				if(v.seeingjack){
					return new zombieChaseState();
				}
			}
		  reactionTimer-=Time.deltaTime;	
		  if(reactionTimer <= 0){
				return new zombieHoldState();
			}
		 return null;
		}
		
		/// <summary>
		/// Draws up to 20 random unit directions and stops at the first one within 80 degrees of
		/// mc.looking; if none qualifies, the last draw is returned anyway.
		/// </summary>
		private Vector3 AndarAleatorio(){
			Vector3 andar = Vector3.zero;
			
			for(int x = 0; x < 20; x++){
				andar.x = Random.Range(-10f, 10f);
				// Vertical movement depends on height: below -0.9 the zombie only moves up, above
				// -0.55 only down, and in between either way.
				if(myobject.transform.position.y < -0.9)
					andar.y = Random.Range(0f, 10f);
				else if(myobject.transform.position.y > -0.55)
					andar.y = Random.Range(-10f, 0f);
				else
					andar.y = Random.Range(-10f, 10f);
				
				// Normalizing makes the angle test depend only on direction; for example (6, 8)
				// becomes (0.6, 0.8).
				andar.Normalize();
				
				if(Vector3.Angle(andar, mc.looking) <= 80)
					break;	
			}
			return andar;
		}

		public override void onExit() {
         mc.TookHit -= Hitou;
		}

	}
