/*
 * Walks a zombie along its current looking direction at speed 0.3 with fator_dano 0.75. After more
 * than 2 seconds it reverses the walk and hands over to zombieAttackState. The shared checks run
 * first; fire and electricity contact lead to idle.
 */
using UnityEngine;


public class zombieMoveToBackState : StateObject {

	tk2dSpriteAnimator animator;
	GameObject myobject;
	GameObject target;

	ZombieCharacter mc;
	float timeandando;
	StateMachineZombie smz;
   Damage md = Damage.None;

	public zombieMoveToBackState(){}

	public override void onEnter(GameObject me) {
	  myobject = me;

	  mc = me.GetComponent<ZombieCharacter>();
	  target = GameObject.FindGameObjectWithTag("Player");
	  mc.velocity =0.3f;
	  mc.Walk(mc.looking);
	  smz = (StateMachineZombie)myobject.GetComponent(typeof(StateMachineZombie));

     mc.TookHit += Hitou;
	 mc.fator_dano = 0.75f;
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
	  // Example: at 30 frames per second, the time passes 2 seconds after about 60 frames.
	  timeandando+=Time.deltaTime;
	  if(timeandando>2){
		 // The reverse walk is already set when zombieAttackState takes over.
		 mc.Walk(-mc.looking);
		 return new zombieAttackState() ;
	  }
	 return null;
	}

	public override void onExit() {
     mc.TookHit -= Hitou;
	}

}
