/*
 * Brings a zombie back. On entry it calls Revive, subscribes to the animation-end and hit events,
 * and plays a random rising clip if any exist. Updates run the death, hit, horde and fire checks,
 * with no electricity check. When an animation ends, it clears smz.FirstRise and moves to
 * zombieHoldState.
 */
using UnityEngine;


public class zombieRisingState : StateObject{
		GameObject myobject;
		
        bool endedanim;
        StateMachineZombie smz;
		ZombieCharacter mc;
        Damage md = Damage.None;

		public zombieRisingState(){}

		public override void onEnter(GameObject me) {
		 myobject = me;
		 mc = me.GetComponent<ZombieCharacter>();
		 	mc.AcabouAnimEvent+=AcabouAnimacao;
		 	mc.TookHit += Hitou;

		 mc.Revive();
        smz = (StateMachineZombie)myobject.GetComponent(typeof(StateMachineZombie));
        mc.fator_dano = 1f;
       if(smz.rising.Length>0) {
	   		myobject.audio.PlayOneShot(smz.rising[Random.Range(0,smz.rising.Length)], AudioListener.volume);
       }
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
        if(md!= Damage.None){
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
        if(endedanim){
			// FirstRise is cleared only when the rise finishes, not on the other exits.
			smz.FirstRise = false;
			return new zombieHoldState();
        }
        
      return null;
	}

	public override void onExit() {
     mc.AcabouAnimEvent-=AcabouAnimacao;
		 mc.TookHit -= Hitou;
	}


	
}
