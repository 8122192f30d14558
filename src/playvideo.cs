/*
 * Plays video.mp4 full screen, skippable by input, then loads TouchToStart.
 */
using UnityEngine;

public class playvideo : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Handheld.PlayFullScreenMovie("video.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		Application.LoadLevel("TouchToStart");
	}

}
