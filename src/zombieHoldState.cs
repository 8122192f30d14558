/*
 * Stops a zombie for 1.5 seconds while it watches through its VisaoCollider child. Each update
 * runs the shared checks, then counts the timer down. It goes to zombieIdleState when the timer
 * runs out, or to zombieChaseState when vision reports the player.
 */
using UnityEngine;


public class zombieHoldState : StateObject {
	GameObject myobject;
	GameObject target;

	ZombieCharacter mc;
	float reactionTimer;
	float reactionTime = 1.5f;
	VisaoZumbiCallback v;
	StateMachineZombie smz;
   Damage md = Damage.None;

	public zombieHoldState(){}

	public override void onEnter(GameObject me) {
		myobject = me;
		smz = (StateMachineZombie)myobject.GetComponent(typeof(StateMachineZombie));
	  mc = me.GetComponent<ZombieCharacter>();
	  target = GameObject.FindGameObjectWithTag("Player");
	  mc.Walk(Vector3.zero);
	  mc.CeaseMovement();
	  reactionTimer = reactionTime;
      mc.TookHit += Hitou;

      // Vision is optional; without the VisaoCollider child, v stays null and only the timer leads
      // out of this state.
      Transform v_t = myobject.transform.Find("VisaoCollider");
      if(v_t)
         v = v_t.GetComponent<VisaoZumbiCallback>();

       mc.fator_dano = 1f;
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
		  reactionTimer -= Time.deltaTime;	
		 // The timer is tested before vision, so on the frame it runs out the zombie goes idle
		 // even if the player is visible.
		 if(reactionTimer <=0){
		  return new zombieIdleState();
		 }
		 // Unity's object truth test skips the vision check when the component is missing.
		 if(v&&v.seeingjack){
		  return new zombieChaseState();
		 }	 
		 return null;
	}

	public override void onExit() {
      mc.TookHit -= Hitou;
	}

}
