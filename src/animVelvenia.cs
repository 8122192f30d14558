/*
 * Keeps the screen awake during a splash sprite animation and loads the intro scene once the
 * animation stops playing.
 */
using UnityEngine;

public class animVelvenia : MonoBehaviour {
	
	UISpriteAnimation animacao;
	
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		animacao = (UISpriteAnimation)gameObject.GetComponent("UISpriteAnimation");
	}
	
	void Update () {
		
		if(!animacao.isPlaying)
		{
			Application.LoadLevel("intro");
		}
		
	}
}
