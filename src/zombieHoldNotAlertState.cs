/*
 * Holds a zombie still for 1.5 seconds without looking for the player, then hands over to
 * zombieIdleState. The shared checks for death, hits, horde, fire and electricity run first on
 * each update. Fire and electricity contact also lead to idle, after setting the repelent and the
 * animation suffix.
 */
using UnityEngine;

public class zombieHoldNotAlertState : StateObject {
	GameObject myobject;
	GameObject target;

	ZombieCharacter mc;
	float reactionTimer;
	/// <summary>
	/// Copied into reactionTimer on entry and counted down by deltaTime on each update.
	/// </summary>
	float reactionTime = 1.5f;
	StateMachineZombie smz;
   Damage md = Damage.None;

	public zombieHoldNotAlertState(){}

	public override void onEnter(GameObject me) {
	  myobject = me;

	  mc = me.GetComponent<ZombieCharacter>();
	  target = GameObject.FindGameObjectWithTag("Player");
	  mc.Walk(Vector3.zero);
	  mc.CeaseMovement();
	  reactionTimer = reactionTime;
	  smz = (StateMachineZombie)myobject.GetComponent(typeof(StateMachineZombie));
     // Subscribed here and removed in onExit.
     mc.TookHit += Hitou;

      mc.fator_dano = 1f;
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
		  // Example: at 60 frames per second the timer reaches zero after about 90 frames.
		  reactionTimer-=Time.deltaTime;	
		 if(reactionTimer<=0){
		  return new zombieIdleState();
		 }
		 return null;
	}

	public override void onExit() {
     mc.TookHit -= Hitou;
	}

}
