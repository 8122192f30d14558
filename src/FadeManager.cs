/*
 * Starts an asynchronous level load behind a fade-out overlay; calls made while a level is already
 * loading do nothing.
 */
using UnityEngine;

public class FadeManager {
	public static void FadeToLevel(string name){
		if(Application.isLoadingLevel){return;}
		Object.Instantiate(Resources.Load("Fade/FadeOut"));
			
		Application.LoadLevelAsync(name);
	}

	public static void FadeToLevelAditive(string name){
		if(Application.isLoadingLevel){return;}
		Object.Instantiate(Resources.Load("Fade/FadeOut"));

		Application.LoadLevelAdditiveAsync(name);
	}
}
