    /*
     * Makes a zombie march with the horde. On entry it reads the velocity of the object named
     * "HordaMaker" and walks the zombie along x at ten times that speed, never under 5, with the
     * sign set by Score.IsReverseDirection. It also moves the zombie to a random height, disables
     * its foot collider and calls WentToHorda. Each update repeats the same walk after a random
     * interval. Once the state machine says to leave, the collider is turned back on and the
     * zombie walks 1 to 3 more seconds before switching to zombieSuperChase.
     */
    using UnityEngine;


    public class zombiHordaState : StateObject {
    StateMachineZombie smz;
	ZombieCharacter mc;

	float walkAlittlebitmoreTimer;
   float rewalkercount;
   float rewalker;
	/// <summary>
	/// A negative value means departure has not begun; onUpdate sets it to 1 to 3 seconds, and from
	/// then on the leave check is skipped.
	/// </summary>
	float ammounttowalk = -1;

	float hmvelocity;

	public zombiHordaState(){}

	public override void onEnter(GameObject me) {
      // Seconds between repeated walk commands, drawn once on each entry.
      rewalker = Random.Range(0.9f, 1.1f);
		cs = me;
		mc=me.GetComponent<ZombieCharacter>();
		smz = (StateMachineZombie) cs.GetComponent(typeof(StateMachineZombie));
		HordaMaker hm = (HordaMaker) GameObject.Find("HordaMaker").GetComponent("HordaMaker");
      hmvelocity = hm.velocity;
		mc.velocity =1;
      // Example: horde velocity 0.3 gives 3, which is under the floor, so x is 5 (or -5 when
      // reversed); velocity 1 gives 10.
      mc.Walk(new Vector3(Score.IsReverseDirection() ? Mathf.Min(-hmvelocity * 10, -5) : Mathf.Max(hmvelocity * 10, 5), 0, 0));

      Vector3 aux_pos = cs.transform.position;
      // The bounds are given high to low; y ends up in the band between -0.95 and -0.5.
      aux_pos.y = Random.Range(-0.5f, -0.95f);
      cs.transform.position = aux_pos;
		
		Transform ft = cs.transform.Find("FootCollider");
		if(ft){
			BoxCollider bc = ft.GetComponent<BoxCollider>();
			if(bc)
		   		bc.enabled=false;
		}
		
		
		smz.WentToHorda();
	}

	public override StateObject onUpdate() {
		
        
        rewalkercount += Time.deltaTime;
        // Repeats the same horde walk every rewalker seconds, then restarts the count.
        if (rewalkercount >= rewalker)
        {
            mc.Walk(new Vector3(Score.IsReverseDirection() ? Mathf.Min(-hmvelocity * 10, -5) : Mathf.Max(hmvelocity * 10, 5), 0, 0));
            rewalkercount = 0;
        }
      

		// The ammounttowalk < 0 test makes DidLeaveHorda and the collider re-enable run only once.
		if(smz.ShouldILeaveHorda()&&ammounttowalk<0) {
			smz.DidLeaveHorda();
			
		
			cs.transform.FindChild("FootCollider").GetComponent<BoxCollider>().enabled = true;
			
			ammounttowalk = UnityEngine.Random.Range(1f,3f);
			walkAlittlebitmoreTimer = 0f;
		}
		
		
		// Example: with ammounttowalk 2.0, frames keep returning null until about 2 seconds of
		// deltaTime add up, then zombieSuperChase is returned.
		if(ammounttowalk >= 0){
			walkAlittlebitmoreTimer+=Time.deltaTime;
			if(walkAlittlebitmoreTimer >= ammounttowalk)
			{
				return new zombieSuperChase();
			}
		}

		return null;
	}


	public override void onExit() {
		
		
	}

}
