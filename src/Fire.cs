using UnityEngine;

public class Fire : MonoBehaviour {
	
	/// <summary>
	/// Collider is turned off first so the dying fire stops touching players during its fade clip.
	/// </summary>
	public void extinguish(){
		// desliga a colisao com os players
		this.gameObject.collider.enabled = false;
		
		// executa a animação de apagando
		tk2dSpriteAnimator fireAnimator = this.gameObject.GetComponent<tk2dSpriteAnimator>();
		fireAnimator.AnimationCompleted += AnimationCompletedHandler;
 		fireAnimator.Play("apagando");
	}
	
	// destroi depois de executada a animação de apagando
	void AnimationCompletedHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
		Destroy(gameObject);
	}
}
