/*
 * Chases the object tagged "Player". On entry it sets speed 0.6, walks along
 * CalculateDirectionToJack, subscribes to TookHit, sets fator_dano to 0.75 and plays a walk sound
 * chosen by msoundState. Each update checks, in this order: death, a recorded hit, a horde call,
 * then fire and electricity contact. It then checks distance bands for grab and attack, and
 * finally the vision collider to choose between following the player, holding or giving up. onExit
 * removes the hit handler.
 */
using UnityEngine;

public class zombieChaseState : StateObject {
	GameObject myobject;
	GameObject target;

	ZombieCharacter mc;
	bool chancetograb;
	
	StateMachineZombie smz;
	bool chancetoidle;
	VisaoZumbiCallback v;
	float timertryingtofindjack;

   /// <summary>
   /// Stays None until Hitou records the damage of a hit; onUpdate turns any recorded hit into
   /// zombieLowDamageState.
   /// </summary>
   Damage md = Damage.None;

	public zombieChaseState(){}

	public override void onEnter(GameObject me) {
	  myobject = me;

	  mc = me.GetComponent<ZombieCharacter>();

	  target = GameObject.FindGameObjectWithTag("Player");
	  smz = (StateMachineZombie)myobject.GetComponent(typeof(StateMachineZombie));
	  mc.velocity=0.6f;
	  mc.Walk(smz.CalculateDirectionToJack());
	  chancetograb=false;
	  chancetoidle=false;
      mc.TookHit += Hitou;

      Transform v_t = myobject.transform.Find("VisaoCollider");
      if(v_t)
         v = v_t.GetComponent<VisaoZumbiCallback>();

      mc.fator_dano = 0.75f;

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
	
   /// <summary>
   /// Only records the damage; the state change happens on the next update.
   /// </summary>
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
      
      // The zombie is healed to full before it joins the horde.
      if(smz.ShouldIGoToHorda())
      {
         mc.addHP(mc.maxHP);
         return new zombiHordaState();
      } 
      
      // Fire contact marks the zombie flame-repelling and restarts chase with the "_flamejante"
      // animation suffix.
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
     // Counts seconds without seeing the player; it resets whenever vision sees him.
     timertryingtofindjack+=Time.deltaTime;
    
     Vector3 direcaoparajack=smz.CalculateDirectionToJack();

     // The grab roll happens once per chase entry. chancetograb is set before the roll, so a
     // failed roll is not retried while the player stays in the band.
     if(direcaoparajack.magnitude<=smz.ProximidadeParaTentarDarGrab&&
        direcaoparajack.magnitude>smz.ProximidadeParaAtacar&&
        chancetograb==false){

        chancetograb=true;
        
        // The int Random.Range(0,99) yields 0 to 98, so chancetoGrab 30 passes on 30 of 99 values.
        // A zombie that is isApagado or isOnFire always grabs.
        if( Random.Range(0,99)<smz.chancetoGrab||smz.isApagado()||smz.isOnFire())
        {
          mc.velocity=0.3f;
          return new zombieGrabState();
        }
     }
     // An attack needs both closeness and a y offset within 0.1.
     if(direcaoparajack.magnitude <smz.ProximidadeParaAtacar && Mathf.Abs(direcaoparajack.y) <= 0.1f) {
       mc.velocity=0.3f;
       if (smz.isApagado() ||smz.isOnFire())
			{
				 return new zombieGrabState();
			}
       return new zombieAttackState();
     }
	 // Losing sight gives one roll for going back to hold; chancetoidle is cleared when the player
	 // is seen again, so a later loss rolls again.
	 if(v&&v.seeingjack==false&&chancetoidle==false){
		 chancetoidle = true;
		if(	Random.Range(0,99)<smz.chancedeVoltaraIdleAposPerderJackDeVista) {
			mc.velocity=0.3f;
			return new zombieHoldState();
		}
	 }
	 if(v&&v.seeingjack==true){
		chancetoidle= false;
		timertryingtofindjack=0;
		mc.Walk(direcaoparajack);
	 }
	 // Example: more than 2 seconds without vision forces zombieHoldState, even when the idle roll
	 // failed.
	 if(timertryingtofindjack>2){
		mc.velocity=0.3f;
		return new zombieHoldState();
	 }
	 
	 return null;
	}

	public override void onExit() {
     mc.TookHit -= Hitou;
	}

}
