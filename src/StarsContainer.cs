/*
 * Plays a star tally for the current floor. Each frame after the last animation ends, it counts
 * one more saved star and plays that count's sound and sprite frames.
 */
using UnityEngine;

public class StarsContainer : MonoBehaviour {

	private int levelStars;
	private int hudStars;
	private UISpriteAnimation spriteAnimation;
	private int floor;
	
	public AudioClip one_star ;
	public AudioClip two_star;
	public AudioClip three_star;



	// Use this for initialization
	void Start () {
		// Save slots count floors from the other end. With a floor count of 36, floor 1 reads slot
		// 36 and floor 36 reads slot 1.
		floor = Floor.GetFloorCount() - Score.GetFloor() +1;
		levelStars = SaveGame.GetStars(floor);
		spriteAnimation = GetComponent<UISpriteAnimation>();
	}
	
	// Update is called once per frame
	void Update () {
		if (hudStars < levelStars){
			if (!spriteAnimation.enabled || !spriteAnimation.isPlaying)
			{
				PlayAnimation();
			}		
		}

	}

	private void PlayAnimation()
		{
			hudStars++;
			if (hudStars ==1) 
				audio.PlayOneShot(one_star , AudioListener.volume );
			if (hudStars ==2) 
				audio.PlayOneShot(two_star , AudioListener.volume );
			if (hudStars ==3) 
				audio.PlayOneShot(three_star , AudioListener.volume );

			spriteAnimation.namePrefix = "combo" + hudStars.ToString() + "/";
			spriteAnimation.Reset();
			spriteAnimation.enabled = true;		

		}
}
