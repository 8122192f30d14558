/*
 * Plays a slideshow of textures, each shown for its own time or for its audio clip's length, then
 * leaves for the tutorial or a chosen screen.
 */
using UnityEngine;

public class CutScene : MonoBehaviour {
	
	UITexture cut;
	AudioSource somCena;
	
	public CutSceneTextureData[] cenas;
	private float ttl=0f;
	private int nCena=0;
	
	public bool usesbasicloading;
	
	public bool trytogototutorial;
	
	// Use this for initialization
	void Start () {
		cut = (UITexture)gameObject.GetComponent("UITexture");
		somCena = (AudioSource)gameObject.GetComponent("AudioSource");
		
		SetCenaAtual();		
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > ttl)
		{
			SetCenaAtual();
		}
	}
	void SetCenaAtual()
	{	
		// Once the index passes the last entry, the sequence ends and NextScene picks the
		// destination.
		if(nCena >= cenas.Length)
		{			
			NextScene();
			return;
		}
		
		cut.mainTexture = cenas[nCena].cena;
		
		if (cenas[nCena].cenaAudio != null)
		{
			somCena.clip = cenas[nCena].cenaAudio;
			somCena.Play();
		}
		
		// A time of zero makes the slide last as long as its audio clip, so a 4-second clip keeps
		// it up 4 seconds.
		if (cenas[nCena].temposCena == 0)
		{
			ttl = Time.time + cenas[nCena].cenaAudio.length;
		}
		else
		{
			ttl = Time.time + cenas[nCena].temposCena;
		}
		
		nCena++;
	}
	
	public DPH_Screen nextscene = DPH_Screen.Game;
	void NextScene()
	{	
		// The tutorial takes priority over nextscene only until the saved flag records that it was
		// seen.
		if(trytogototutorial	
			&& !(SaveGame.GetEverSawTutorial()))
		{
			Application.LoadLevel("Tutorial");
		}
		else
		{		
			if(nextscene == DPH_Screen.Creditos)
			{
				Score.SetCanCutCredits(false);
			}
			
			if(usesbasicloading)
			{	
				Loading.LoadScreenBasicLoading(nextscene);
			}
			else
			{
				Loading.LoadScreen(nextscene);
			}
		}
	}
	
	/// <summary>
	/// A click skips the remaining slides.
	/// </summary>
	void OnClick()
	{
		NextScene();
	}
}
