/*
 * Handles a dead zombie. On entry it stops movement, plays a dying voice chosen by msoundState
 * plus a falling sound, and may spawn a "kitMedico" prefab at its position; the chance depends on
 * the player's HP fraction. Each update, when smz.revives is set, it regains 1 HP per
 * tempopararecuperar1dehpquandoMorto seconds. It hands over to zombieTentantoNascer once HP
 * reaches tantoDeHpParaTentarVoltarDosMortos. No hit handler is subscribed, so damage is not
 * tracked in this state.
 */
using UnityEngine;


public class zombieDeadState : StateObject{
		
		StateMachineZombie smz;
		ZombieCharacter mc;
		HeroCharacter jack;

      MenuItens mItens;

		float timerecuperar;

		public zombieDeadState(){}

		public override void onEnter(GameObject me) {
         mItens = (MenuItens) GameObject.Find("MenuDeItens").GetComponent("MenuItens");
		   cs = me;

			mc=me.GetComponent<ZombieCharacter>();
			mc.Walk(Vector3.zero);
			mc.CeaseMovement();
			smz = (StateMachineZombie) cs.GetComponent(typeof(StateMachineZombie));
			// The player's HeroCharacter comes from smz.target; its HP drives the drop chance.
			jack = (HeroCharacter)smz.target.GetComponent(typeof(HeroCharacter));

      switch(smz.msoundState) {
        case SoundState.normal:
          if(smz.morrendo_voz.Length>0) {
            // The int Random.Range excludes its maximum, so the length picks any clip in each
            // array; with one clip, index 0 is always used.
            cs.audio.PlayOneShot(smz.morrendo_voz[Random.Range(0,smz.morrendo_voz.Length)], AudioListener.volume);
          }
          break;
        case SoundState.modified1:
          if(smz.morrendo_modifiedstate.Length>0) {
            cs.audio.PlayOneShot(smz.morrendo_modifiedstate[Random.Range(0,smz.morrendo_modifiedstate.Length)], AudioListener.volume);
          }
          break;
        case SoundState.modified2:
          if(smz.morrendo_modifiedstate2.Length>0) {
            cs.audio.PlayOneShot(smz.morrendo_modifiedstate2[Random.Range(0,smz.morrendo_modifiedstate2.Length)], AudioListener.volume);
          }
          break;
      }
			cs.audio.PlayOneShot(smz.morrendo_cai, AudioListener.volume);
			
			// Caso o heroi esteja com HP baixo, existe chance de vir à ele o item de recuperacao de HP
			if (jack.getHP() / jack.maxHP <= 0.2f) {
				// Each roll compares an int from 0 to 98 with the configured percentage.
				DropIf( (Random.Range(0, 99) < smz.chanceDeVirItemDeVidaQuandoHPJackMenorQue20PorCento), me,"kitMedico");
			}
			else if(jack.getHP() / jack.maxHP <= 0.5f){
				DropIf((Random.Range(0, 99) < smz.chanceDeVirItemDeVidaQuandoHPJackMaiorQue20EMenorQue50), me,"kitMedico");
			}
			else if(jack.getHP() / jack.maxHP <= 0.7f){
				DropIf((Random.Range(0, 99) < smz.chanceDeVirItemDeVidaQuandoHPJackMaiorQue50EMenorQue70), me,"kitMedico");
			}
			else {
				DropIf((Random.Range(0, 99) < smz.chanceDeVirItemDeVidaQuandoHPJacMaiorQue70), me,"kitMedico");
			}
      }


      /// <summary>
      /// Spawns only when the condition is true and reports whether it did; the callers ignore the
      /// result.
      /// </summary>
      private bool DropIf(bool condition, GameObject me, string item){
         if(condition){
            SpawnItem(me,item);
				return true;
			}
			return false;
      }

      private void SpawnItem(GameObject me, string item) {
         // The prefab is loaded from Resources by the path "Prefabs/Objects/" plus the item name,
         // then placed at the zombie's position.
         GameObject o = Object.Instantiate(Resources.Load("Prefabs/Objects/"+item)) as GameObject;
         o.transform.position = me.transform.position;
      }

      public override StateObject onUpdate()
      {
         if (smz.revives)
         {

            timerecuperar += Time.deltaTime;
            // Example: with an interval of 0.5, HP rises by 1 once 0.5 seconds of frames add up.
            // The timer then resets to zero, so any time beyond the threshold is dropped.
            if (timerecuperar >= smz.tempopararecuperar1dehpquandoMorto)
            {
               mc.addHP(1);
               timerecuperar = 0f;

            }
            // Tested on every frame of the revive branch, not only on frames where HP was gained.
            if (mc.getHP() >= smz.tantoDeHpParaTentarVoltarDosMortos)
            {
               return new zombieTentantoNascer();
            }
         }
         return null;
      }
		public override void onExit() {
		}
	}
