/*
 * Moves the camera along x in the level's direction only, keeping the tagged player at
 * movementThreshold of the viewport and at most maxvelocity units per second. It also drags the
 * camera forward when the "TelaWalker" collider passes its trailing edge while the player is well
 * ahead, and flashes a red arrow then. Each frame it shows or hides the forward hint arrow based
 * on the player's viewport position. Shake overlays a decaying random jitter. All movement pauses
 * while Score reports a transition.
 */
using UnityEngine;

public class SidescrollerCamera : MonoBehaviour
{
    /// <summary>
    /// Viewport x fraction the player may reach before the camera follows; the reverse direction
    /// uses 1 minus this value.
    /// </summary>
    public float movementThreshold = 0.5f;
    public float maxvelocity = 1.0f;
    public string targetTag = "Player";
    public string hordTag = "Hord";

    private bool firstUpdate = true;
    private Transform target;
    private Transform hord;
    private bool animasetavermelha = true;
    private float setinhavermelhacounter = 0;
    private Setinha s;

    void Start ()
    {
        target = GameObject.FindGameObjectWithTag(targetTag).transform;
        hord = GameObject.Find("TelaWalker").transform;
        Score.FinishTransition();
        camera.transparencySortMode = TransparencySortMode.Perspective;
        if (Score.IsReverseDirection())
						s = GameObject.Find("setaLeft").GetComponent("Setinha") as Setinha;
				else
						s = GameObject.Find("setaRight").GetComponent("Setinha") as Setinha;
    }

    private Vector3 originPosition;
    private float shake_decay;
    private float shake_intensity;

    public void Shake(){
				// An intensity of 0.12 falling by 0.008 per frame lasts about 15 frames.
				originPosition = transform.position; shake_intensity = .12f; shake_decay = .008f;
		}

    void LateUpdate()
    {
        // The first LateUpdate is skipped entirely.
        if (firstUpdate) { firstUpdate = false; return; }

        if (Score.IsInTransition())
            return;

        AdjustPosition();
				
				// shake
				if (shake_intensity > 0){
					// Each shaken frame replaces the position AdjustPosition just set with a
					// jitter around the position saved at Shake.
					Vector3 shaker = originPosition + Random.insideUnitSphere * shake_intensity;
					transform.position = shaker;
					shake_intensity -= shake_decay;
				}
    }
    
    void AdjustPosition()
    {
        if (target == null) return;

        // conferir distancia da camera para o alvo
        Vector3 vpPos = camera.WorldToViewportPoint(target.position);
				
				setinhavermelhacounter = setinhavermelhacounter + Time.deltaTime;
				
				// The forward hint arrow shows only while the player is behind the threshold, on the
				// side the level runs toward.
				if(Score.IsReverseDirection() ? vpPos.x < 1 - movementThreshold : vpPos.x > movementThreshold){
				  s.cancelAnimCoroutine();
				}else{
				  s.starAnimCoroutine();
				}
        if (!Score.IsReverseDirection())
        {
            // se o alvo passar do threshold para frente, empurrar a camera para frente na velocidade 
            // calculada (velocidade máxima * porcentagem em relação ao threshold) até que ele fique de
            // acordo novamente com a margem dada
            if (vpPos.x > movementThreshold)
            {
                Vector3 vpNewPos = new Vector3(movementThreshold, vpPos.y, vpPos.z);
                Vector3 wpNewPos = camera.ViewportToWorldPoint(vpNewPos);

                float delta = target.position.x - wpNewPos.x;
                Vector3 pos = transform.position;
                pos.x += Mathf.Min(maxvelocity * Time.deltaTime, delta);
                transform.position = pos;
                animasetavermelha = true;
            }

            // World point of the lower-left viewport corner at depth 0, the trailing edge when the
            // level runs right.
            Vector3 cameraFrustumSize = camera.ViewportToWorldPoint(Vector3.zero);

            if (hord.collider.bounds.max.x > cameraFrustumSize.x)
            {
                // Needs a lead of 0.5 units plus the screen width over 1800, e.g. 1.5 units on a
                // screen 1800 pixels wide.
                float distanciaMinimaPraMostrarSetinhaEmpurrandoParede = 0.5f + Screen.width / 1800f;
                if ((target.transform.position.x - hord.collider.bounds.max.x) > distanciaMinimaPraMostrarSetinhaEmpurrandoParede)
                { 
                          
										// The red arrow plays at most once per half second, and
										// only again after the player has pushed the camera
										// forward.
										if (animasetavermelha && setinhavermelhacounter > .5)
												animaSetaVermelha();

                    Vector3 pos = transform.position;
                    float delta = hord.collider.bounds.max.x - cameraFrustumSize.x;
                    pos.x += Mathf.Min(maxvelocity * Time.deltaTime, delta);
                    transform.position = pos;
                }                
            }
        }
        else
        {
            if (vpPos.x < 1 - movementThreshold)
            {
                Vector3 vpNewPos = new Vector3(1 - movementThreshold, vpPos.y, vpPos.z);
                Vector3 wpNewPos = camera.ViewportToWorldPoint(vpNewPos);

                float delta = wpNewPos.x - target.position.x;
                Vector3 pos = transform.position;
                pos.x -= Mathf.Min(maxvelocity * Time.deltaTime, delta);
                transform.position = pos;
                animasetavermelha = true;
            }

            // Mirror case: the upper-right corner at depth 1 is the trailing edge when the level
            // runs left.
            Vector3 cameraFrustumSize = camera.ViewportToWorldPoint(Vector3.one);
            if (hord.collider.bounds.min.x < cameraFrustumSize.x)
            {
                float distanciaMinimaPraMostrarSetinhaEmpurrandoParede = 0.5f + Screen.width / 1800f;
                if ((hord.collider.bounds.min.x - target.transform.position.x) > distanciaMinimaPraMostrarSetinhaEmpurrandoParede)
                { 
                    if (animasetavermelha && setinhavermelhacounter > .5)
                        animaSetaVermelha();

                    Vector3 pos = transform.position;
                    float delta = cameraFrustumSize.x - hord.collider.bounds.min.x;
                    pos.x -= Mathf.Min(maxvelocity * Time.deltaTime, delta);
                    transform.position = pos;
                }
            }
        }
    }
    

	/// <summary>
	/// Stops the forward arrow, plays the red arrow on the trailing side, and blocks repeats until
	/// the player next advances the camera.
	/// </summary>
	void animaSetaVermelha(){
	  	
		Setinha s;
		if(Score.IsReverseDirection())
			s = GameObject.Find("setaLeft").GetComponent("Setinha") as Setinha;
		else
			s = GameObject.Find("setaRight").GetComponent("Setinha") as Setinha;
		s.cancelAnimCoroutine();
		

		Setinha sv;
		if(Score.IsReverseDirection())
			sv = GameObject.Find("setaRightVerm").GetComponent("Setinha") as Setinha;
		else
			sv = GameObject.Find("setaLeftVerm").GetComponent("Setinha") as Setinha;
		sv.Anima();
		
		animasetavermelha = false;
		setinhavermelhacounter = 0;
	}
}
