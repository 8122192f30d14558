/*
 * Runs a side-scrolling fighter: it moves a rigidbody, plays tk2d clips named after its state or
 * current combo step, and resolves punches and pushes with raycasts. Frame events on the clips
 * ("Punch", "Empurra", "Move") trigger the hit logic, and a completed clip returns a living
 * fighter to Stand or raises Died. Targets are reached through
 * SendMessageUpwards("Hit"/"Empurrado"), which land in Hit and Empurrado on the receiving fighter.
 * Punches drain stamina, and an empty pool forces the Cansado state. Combo expiry and stamina
 * regeneration happen only in UpdateTimers, which a subclass has to call every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void TookHitEventHandler(Character character, ComboData comboData);

public delegate void AcabouAnimacaoEvent(Character character, string s);


public class Character : MonoBehaviour
{
    /// <summary>
    /// TookHit fires inside Hit before position, hp or state change, so listeners still see the
    /// pre-hit values; it is skipped while invincible or powered.
    /// </summary>
    public event TookHitEventHandler TookHit;
		public event AcabouAnimacaoEvent AcabouAnimEvent;
    /// <summary>
    /// Died fires only when a clip completes in the Dead state, not at the moment Die is called.
    /// </summary>
    public event System.Action<Character> Died;
    public event System.Action<RaycastHit> PunchHit;

	public float velocity = 2.0f;
    public float comboTime = 0.7f;
		/// <summary>
		/// Damage multiplier set by EndCarrega and applied by PunchRaycast; only a push that lands
		/// puts it back to 1.
		/// </summary>
		private float multiplyierdano = 1.0f;
		
    /// <summary>
    /// Layers the punch and push rays can strike.
    /// </summary>
    public LayerMask hitLayer;
    /// <summary>
    /// Combo steps indexed by hitCount; each supplies the clip name, range, damage, stamina cost
    /// and push offsets.
    /// </summary>
    public ComboData[] punchCombo;

    private float zMapIndex;
    private float comboTimer;
		protected State state;
    private tk2dSpriteAnimator animator;
    private Collider hitarea;
    private int hitCount;
    protected Vector3 direction = Vector3.zero;
		public Vector3 looking = Vector3.zero;
		public float hp;
		public float maxHP = 300.0f;
		public float fator_dano = 1;
		private bool invencivel;
		private bool power;
		private Repelent irepel;
		private Repelent iresistrepel;
		private ComboData currentComboData;
		public ComboData repelentDamageCombodata;
		
    /// <summary>
    /// Keeps a forward ray's origin this far inside the back edge of the hitarea.
    /// </summary>
    private const float RAYCAST_WITHIN_HITAREA_OFFSET = 0.01f;
		public float tempo_invencivel_dano_fogo_eletrico;
		private float staminarecover = 1.0f;
		public int recoverdestaminaporsegundo = 5;
		public int recoverdestaminaporshake = 5;
		public int minimoStaminaPraSairDeCansado = 30;
		public int stamina = 100;
		/// <summary>
		/// Appended to every clip name played, so while powered, Stand plays "Stand_power" and each
		/// such clip has to exist.
		/// </summary>
		private string anim_suffix = string.Empty;
		private Setinha s;
		public MenuItens mItens;
		
    protected const int numProcessingBlocks = 6;
    private static Dictionary<float, Character> zMap = new Dictionary<float, Character>();
    protected int myblock;

		protected static int processingCounter = 0;
		
     //QUANDO PEGO UM ITEM?
		private void checkIfGotItem(){
		  if(mItens == null)
			  return;
			  
		 if(power == false && getRepelenceResist() == Repelent.none){
		    mItens.tentaGanharPower();
		    if(Score.GetFloor() > 15)
			    mItens.tentaGanharIsolante();
		 }
		}
		  
		protected virtual void CustomInit() { }

    void Start()
    {
        // Needs child objects named "Sprite" and "Hitarea"; the two animator handlers hooked here
        // drive all hits, pushes and returns to Stand.
        animator = transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>();
        if (animator == null) Debug.LogError("No sprite attached to character!");
        animator.AnimationEventTriggered += AnimationEventHandler;
        animator.AnimationCompleted += AnimationCompletedHandler;

        hitarea = transform.Find("Hitarea").collider;
        if (hitarea == null) Debug.LogError("No hitarea collider attached to character!");

				// The StateMachine is found by its type name and started only when present.
				StateMachine sm = gameObject.GetComponent(System.Type.GetType("StateMachine")) as StateMachine;
				
				if(sm)
						sm.StartStateMachine();

			  hp = maxHP;
        UpdateZ();
               
				//--------------- Direção do Boneco Lixo -------------------
				if(Score.IsReverseDirection())
						TurnAround();
						
         
        
         if (Score.IsReverseDirection()){
					s = GameObject.Find("setaLeft").GetComponent("Setinha") as Setinha;
				 }else{
					s = GameObject.Find("setaRight").GetComponent("Setinha") as Setinha;
				 }
				
        // Subclass setup runs last, after hp, depth, facing and the arrow are ready.
        CustomInit();
    }
		
		public bool isCansado(){
		  return state == State.Cansado;
		}
		
		/// <summary>
		/// Reverses the current facing based on the sign of scale.x.
		/// </summary>
		protected void TurnAround(){
			if(transform.localScale.x > 0){
			  Turn(true);
			}else{
			 Turn(false);
			}
		
		}
		
		/// <summary>
		/// Writes scale.x as exactly 1 or -1, so any other magnitude is lost; an x scale of 2
		/// becomes -1 when reversed.
		/// </summary>
		protected void Turn(bool reverse){
		  Vector3 scale = transform.localScale;
		  				
				if(!reverse){
				  scale.x = 1.0f;
				}else{
				 scale.x = -1.0f;
				}
					
				transform.localScale = scale;
		}

    /// <summary>
    /// Copies y into z so depth follows vertical placement; in this class only Start calls it.
    /// </summary>
    protected void UpdateZ()
    {
        Vector3 pos = transform.position;
        pos.z = pos.y;
        transform.position = pos;
    }

    protected void UpdateTimers()
    {
        UpdateComboTimer();
				UpdateStaminaTimer();
    }
        
		/// <summary>
		/// Grants recoverdestaminaporsegundo once per elapsed second; when the timer is reset to 1,
		/// any overshoot below zero is discarded.
		/// </summary>
		private void UpdateStaminaTimer(){
		  staminarecover -= Time.deltaTime;
			if(staminarecover <= 0){
			  increaseStamina(recoverdestaminaporsegundo);
				staminarecover = 1;
			}
		}
    /// <summary>
    /// The timer freezes while punching, so only idle time counts: with comboTime 0.7, waiting more
    /// than 0.7 s after a landed punch makes the next punch restart at step 0.
    /// </summary>
    private void UpdateComboTimer()
    {
        if (state != State.Punch) {
            comboTimer -= Time.deltaTime;
        }
        if (comboTimer < 0) ResetHitCount();
    }

    private void SetState(State newState)
    {
        state = newState;
        // Every state after Walk ignores movement input, so the body stops on entering one.
        if (state > State.Walk) CeaseMovement();
        SetAnimationState();
    }

    /// <summary>
    /// A punch plays the clip of its combo step; any other state plays the clip named after its
    /// enum member, e.g. Walk plus the suffix.
    /// </summary>
    private void SetAnimationState()
    {
        string animationName;

        if (state == State.Punch)
        {
            animationName = punchCombo[hitCount].animation;
        }
        else
        {
            animationName = System.Enum.GetName(typeof(State), state);
        }

        // Replays only on a change or after a stop, so a repeated Walk call does not restart the
        // clip; the name compared carries the suffix, as the clip played does.
        if (!animator.Playing || animator.CurrentClip.name != animationName + anim_suffix)
        {
            animator.Play(animationName + anim_suffix);
        }
    }

    /// <summary>
    /// Every completed clip first reports its name, then puts a living fighter back in Stand, which
    /// is how punch and damage states end.
    /// </summary>
    private void AnimationCompletedHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
			if(AcabouAnimEvent != null)
          AcabouAnimEvent.Invoke(this, clip.name);
      if(!IsDead()){
				SetState(State.Stand);
			}else{
				if (Died != null) Died(this);
			}
    }

    /// <summary>
    /// The event string set on the clip frame picks the action; other strings do nothing.
    /// </summary>
    private void AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {

			
        switch (clip.frames[frameNum].eventInfo)
        {
						case "Empurra":
								EmpurraRaycast();
								break;
            case "Punch":
                PunchRaycast();
                break;
					  case "Move":
                PunchMove();
								break;
        }
    }

		/// <summary>
		/// Lunges by the move stored when the punch began, mirrored by facing through scale.x.
		/// </summary>
		private void PunchMove(){
		  rigidbody.MovePosition(rigidbody.position + currentComboData.move * transform.localScale.x);
		}
		
		/// <summary>
		/// On a push frame, stamina is charged unless invincible, and every struck collider
		/// receives the step's moveEnemy mirrored to facing.
		/// </summary>
		private void EmpurraRaycast()
    {
        RaycastHit[] hits = PunchRaycastHits();
				if(isInvencible() == false)
				 decreaseStamina(punchCombo[hitCount].staminaCost);
        
        if (hits.Length > 0)
        {       
            foreach (RaycastHit h in hits)
            {  
							h.collider.gameObject.SendMessageUpwards("Empurrado", punchCombo[hitCount].moveEnemy * transform.localScale.x);
							multiplyierdano = 1.0f;
            }
        }
    }

    private void PunchRaycast()
    {
        RaycastHit[] hits = PunchRaycastHits();
				// Power mode makes punches cost no stamina.
				if(isPower() ==false)
				 decreaseStamina(punchCombo[hitCount].staminaCost);
        if (hits.Length > 0)
        {       
            // A released charge multiplies the punch's damage until a push hits.
            int danoBase = punchCombo[hitCount].damagepoints;
            // The entry is scaled in place while the messages go out and restored after the loop;
            // with 10 points and a multiplier of 1.25, 12 is sent because the cast truncates, and
            // the entry then holds 10 again.
            punchCombo[hitCount].damagepoints = (int)(danoBase * multiplyierdano);

            foreach (RaycastHit h in hits)
            {
							
							
							// Repelence is checked only when the collider's parent carries a
							// ZombieCharacter.
							ZombieCharacter z = null;
							Transform tz = h.collider.gameObject.transform.parent;
							if(tz)
							   z = tz.GetComponent("ZombieCharacter") as ZombieCharacter;
							   
							if(z){
									// When unpowered, striking a repelent zombie this fighter does
									// not resist sends that zombie's repelent damage back to this
									// fighter, and the zombie receives no Hit.
									if(power == false && z.getRepelence() != Repelent.none && z.getRepelence() != getRepelenceResist() ){
										gameObject.SendMessageUpwards("Hit", z.repelentDamageCombodata);
									}else{
										// Powered hits vibrate the device and shake the camera
										// tagged MainCamera.
										if(power == true){
												Handheld.Vibrate();
												SidescrollerCamera c  = GameObject.FindWithTag("MainCamera").GetComponent("SidescrollerCamera") as SidescrollerCamera;
												c.Shake();
										}
										checkIfGotItem();
										h.collider.gameObject.SendMessageUpwards("Hit", punchCombo[hitCount]);
									}
								}else{
									checkIfGotItem();
									h.collider.gameObject.SendMessageUpwards("Hit", punchCombo[hitCount]);	
								}

                // Fires once per struck collider, including hits that were reflected.
                if (PunchHit != null) PunchHit(h);
            }
            punchCombo[hitCount].damagepoints = danoBase;
            // A punch that lands advances the combo; a miss restarts it at step 0.
            IncrementHitCount();
        }
        else
        {
            ResetHitCount();
        }
    }

    private RaycastHit[] PunchRaycastHits()
    {
        float range = punchCombo[hitCount].range;
        Bounds ba = hitarea.bounds;
        
				// Casts from just inside the back edge forward, or for a range of 0 or below from
				// just past the front edge backward. Facing right with the center at x 0 and width
				// 1: a range of 2 starts at -0.49 and reaches 1.51, while a range of -2 starts at
				// 0.51 and reaches -1.49.
				Ray r = new Ray(ba.center - (Vector3.right * transform.localScale.x * (ba.size.x/2 * (range > 0 ? 1 : -1) - RAYCAST_WITHIN_HITAREA_OFFSET)), Vector3.right * transform.localScale.x * ((range > 0 ? 1 : -1)));

        Debug.DrawLine(r.origin, r.origin + Vector3.right * transform.localScale.x * range, Color.red, 1);

        return Physics.RaycastAll(r, Mathf.Abs(punchCombo[hitCount].range), hitLayer);
    }
    
    private void ResetHitCount()
    {
        hitCount = 0;
    }

    private void IncrementHitCount()
    {
        // Wraps after the last step, so with three steps 2 becomes 0; each advance also reopens
        // the combo window.
        hitCount = (hitCount + 1) % punchCombo.Length;
        comboTimer = comboTime;
    }

    public void CeaseMovement()
    {
        rigidbody.velocity = Vector3.zero;
    }

    public void Walk(Vector3 dir)
    {
				// Punching, damage and other later states ignore walk input entirely.
				if(state > State.Walk) return;        
				
				direction = dir.normalized;

        if (direction.sqrMagnitude == 0)
        {
            SetState(State.Stand);
            rigidbody.velocity = Vector3.zero;
            
        }
        else
        {
            SetState(State.Walk);
            rigidbody.velocity = direction * velocity;
            // Facing follows the sign of x, so purely vertical movement keeps the current facing.
            if(direction.x > 0){
						  Turn(false);
						}else if(direction.x < 0){
						  Turn(true);
						}
        }           
    }
		
		public void lookto(Vector3 dir){
			looking = dir;
		}
		
		public void setStand(){
			SetState(State.Stand);
		}

    public bool IsWalking() { return state == State.Walk; }

		public bool notPunching() { return state != State.Punch;}
		
    /// <summary>
    /// Casts the current step's ray now, without spending stamina or sending messages.
    /// </summary>
    public bool CanHit() { return PunchRaycastHits().Length > 0; }

    public bool CanPunch() { return state == State.Walk || state == State.Stand; }

    public void Punch()
    {
        if (!CanPunch()) return;
				// Kept so PunchMove uses this step even if a Punch frame advances hitCount before
				// the Move frame.
				currentComboData = punchCombo[hitCount];
        SetState(State.Punch);
    }

    public void Die()
    {
        // Disables every collider here and on children, the hitarea included, so rays and hits no
        // longer reach the body.
        foreach (Collider c in GetComponentsInChildren<Collider>()) c.enabled = false;

        SetState(State.Dead);
    }

    public bool IsDead() { return state == State.Dead; }

    public void Revive()
    {
        foreach (Collider c in GetComponentsInChildren<Collider>()) c.enabled = true;

        SetState(State.Revive);
    }
		
   
		public void Hit(ComboData c){
		  // Power mode and invincibility make the fighter ignore the hit completely, including any
		  // push.
		  if(invencivel == true || power == true)
			  return;
				
			// caso essa seja uma carrada
			if(c.damage == Damage.Repelent2){
			  // caso o inimigo dê uma arrastada num inimigo repelente eletrico, tudo bem
			  if(getRepelenceResist() == Repelent.eletricity)
			     return;
			}
			
			// Any hit that is accepted stops the forward arrow animation.
			s.cancelAnimCoroutine();
			
			// Send Took Hit Event
			if(TookHit != null)
				TookHit(this, c);
			
			// The animator is stopped so the damage state's clip starts fresh even if it was
			// already playing.
			animator.Stop();
			Vector3 pos = transform.position;
			pos = pos + c.moveEnemy;
			transform.position = pos;
			
			 // The loss is damagepoints times fator_dano, e.g. 20 points at factor 1.5 take 30 hp;
			 // anything at or below 0.5 counts as death.
			 hp = hp - (c.damagepoints * fator_dano);
		  if(hp <= 0.5f){ 
				Die();
			}else{
			  // A damage kind not listed here leaves the state as it was.
			  switch(c.damage){
				 case Damage.Normal:
					  SetState(State.DamageNormal);
						break;
				 case Damage.Strong:
					  SetState(State.DamageStrong);
						break;
				 case Damage.Super:
					  SetState(State.DamageSuper);
						break;
				 case Damage.Repelent1:
					  SetState(State.DamageRepelent1);
						break;
				 case Damage.Repelent2:
					  SetState(State.DamageRepelent2);
						break;
      }
			
				if(c.isEnvironmentalDamage){
				  setInvencivel(tempo_invencivel_dano_fogo_eletrico);
				}
			}
		}
		
		
		/// <summary>
		/// Receives a push whose offset already carries the pusher's facing.
		/// </summary>
		public void Empurrado(Vector3 enemymove){
			
		  rigidbody.MovePosition(rigidbody.position + enemymove);
		
		
		}
		/// <summary>
		/// Restarts a named clip with the current suffix without changing state, so its completion
		/// still returns to Stand.
		/// </summary>
		public void playanim(string s){
		  animator.Stop();
			animator.Play(s + anim_suffix);
			
		}
		
		public float getHP(){
		 return hp;
		}
		
		public void addHP(float num){
		  hp = hp + num;
				
				if(hp > maxHP){
				 hp = maxHP;
				}
		}
		
		/// <summary>
		/// Unlike addHP, no clamp or death check is applied here.
		/// </summary>
		public void rmvHP(float num){
		  hp = hp - num;
		}
		
		/// <summary>
		/// Fills stamina, returns to Stand and replays the current clip with the "_power" suffix
		/// until the timer ends.
		/// </summary>
		public void setPower(float tempo){
		  power = true;
		  stamina = 100; 
			SetState(State.Stand);
			// Started by name so that cancelaPower can stop it with the same string.
			StartCoroutine("AcabouPower", tempo);
      setAnimSuffix("_power");    
		}
				
		/// <summary>
		/// Each call starts an independent timer and the earliest one ends invincibility: 2 s given
		/// at t=0 and again at t=1 both end at t=2.
		/// </summary>
		public void setInvencivel(float tempo){
		  invencivel = true;
		  StartCoroutine(AcabouInvencivel(tempo));
	  }
		
		public bool isInvencible(){
		  return invencivel;
		}
		
		public bool isPower(){
		  return power;
		}
		
		/// <summary>
		/// Repelent damage states are not counted.
		/// </summary>
		public bool isHavingDamage(){
		  return state == State.DamageNormal || state == State.DamageStrong || state == State.DamageSuper;
		}
		
		public void setRepelent(Repelent r){
		  irepel = r;
		}
		
		public void setRepelentResist(Repelent r){
		  iresistrepel = r;
		}
		
		public void cancelRepelent(){
		  irepel = Repelent.none;
		}

		public void cancelRepelentResist(){
		  iresistrepel = Repelent.none;
		}
		
		public Repelent getRepelence(){
		  return irepel;
		}
		
		public Repelent getRepelenceResist(){
		  return iresistrepel;
		}
	
		
		IEnumerator AcabouPower(float waitTime){
		  yield return new WaitForSeconds(waitTime);
		  power = false;
		  setAnimSuffix(string.Empty);
	  }
	
		IEnumerator AcabouInvencivel(float waitTime){
		   yield return new WaitForSeconds(waitTime);
		   invencivel = false;
	  }
	
		/// <summary>
		/// Stores the suffix without replaying, so it shows from the next clip played.
		/// </summary>
		public void setAnimSuffixForNextAnimation (string s){
		  anim_suffix = s;
		}
			
		/// <summary>
		/// Replays the current state's clip under the new suffix at the same frame index, so the
		/// suffixed and plain clips need matching frames.
		/// </summary>
		public void setAnimSuffix(string s){
			//ponto da animação atual
			int frame = animator.CurrentFrame;
			string animationName;
			anim_suffix = s;
			
      if(state == State.Punch){
          animationName = punchCombo[hitCount].animation;
      }else{
          animationName = System.Enum.GetName(typeof(State), state);
      }
			
			animator.Play(animationName + s);
			//muda para aquele ponto da animação atual
			animator.SetFrame(frame);
			
		}
		
		public float GetLifePercentage(){
		 // For example, 150 of 300 gives 0.5.
		 return hp / maxHP;
		}
		

    public void Carrega()
    {
        // Charging resets the combo to step 0 and is refused while dead or tired.
        if (!IsDead() && !isCansado()){
            ResetHitCount();
            SetState(State.Carregando);
        }
    }
	  
	  public bool isCarregando(){
	    return state == State.Carregando;
    }
		
		public void EndCarrega(float mlt)
    {
        // Only a fighter that is charging stores the multiplier and returns to Stand.
        if (isCarregando())
        {
            SetState(State.Stand);
            multiplyierdano = mlt;
        }
    }
		
	  
		private void increaseStamina(int inc){
		  stamina = stamina + inc;
				if(stamina > 100){
				   stamina = 100;
				}
				if(state == State.Cansado){
				 // With a threshold of 30, a tired fighter at 27 that gains 5 reaches 32 and
				 // stands again.
				 if(stamina >= minimoStaminaPraSairDeCansado){
				   SetState(State.Stand);
				 }
				}
		}
		  
	  private void decreaseStamina(int dec){
		    // Each punch spends its cost; an empty pool makes a living fighter tired until it
		    // recovers.
		    stamina = stamina - dec;
		    if(stamina <= 0){
				 stamina = 0;
		     if(!IsDead()){
			  
		       SetState(State.Cansado);
		     }
		  }
		}
		
		public void trytorecoverStamina(){
		  // Recovery from shaking; from 0 at 5 per shake, six shakes reach the default threshold
		  // of 30.
		  increaseStamina(recoverdestaminaporshake);
		}
		
		public void cancelaPower(){
			  // Stops the timer early by the name it was started with, then drops the suffix at
			  // the current frame.
			  StopCoroutine("AcabouPower");
			  power = false;
		    setAnimSuffix(string.Empty);
		}
		
		public int getStamina(){
		   return stamina;
						
		}
		
		public int getHitCount(){
		 return hitCount;
		
		}
}
