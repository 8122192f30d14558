using UnityEngine;

/// <summary>
/// Fades the GUITexture toward full alpha starting at Start; the lerp eases in and never quite
/// reaches 1.
/// </summary>
public class FadeScript : MonoBehaviour {
	private GUITexture gt;
	private float time=0.5f;
	private float _alpha;

	private bool fadeOut;
	// Use this for initialization
	void Start () {
		gt = (GUITexture)gameObject.GetComponent(typeof(GUITexture));
		FadeOut();
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeOut)
		{
			_alpha = Mathf.Lerp (_alpha,1f,Time.deltaTime/time);
			gt.color = new Color(.5f,.5f,.5f,_alpha);
		}
	}
	public void FadeOut(){
		fadeOut = true;
	}
}
