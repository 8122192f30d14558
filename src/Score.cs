/*
 * Keeps game progress in one lazily created instance that the static methods forward to: the
 * current floor, a transition flag and a credits flag. StartGame sets the floor, marks a
 * transition and loads the Game scene directly. NextFloor advances and unlocks the next floor,
 * then shows the Game screen through Loading, or loads the ending scene once past the last floor.
 * FinishTransition clears the flag that StartGame sets.
 */
using UnityEngine;

public class Score {
	private int points = 0;
	private int floor = 1;
	bool inTransition = false;
	bool cancutcredits = true;
	
	private Score() {}
	
	private static Score _instance = null;
	private static Score instance {
		get {
			if (_instance == null) {
				_instance = new Score();
			}
			return _instance;
		}
	}
	
	public static void StartGame(int levelNumber) {
		instance.StartGameImpl(levelNumber);
	}

	public static int GetFloor() {
		return instance.GetFloorImpl();
	}
	
	public static void NextFloor() {
		instance.NextFloorImpl();
	}
	
	public static void SetFloor(int floor) {
		instance.SetFloorImpl(floor);
	}
	
	public static bool GetCanCutCredits(){
		return instance.GetCanCutCreditsImpl();
	}
	public static void SetCanCutCredits(bool can){
		instance.SetCanCutCreditsImpl(can);
	}
	
	public static void GameOver() {
		instance.GameOverImpl();
	}
	
	public static bool IsReverseDirection() {
		return instance.IsReverseDirectionImpl();
	}
	
	public static bool IsInTransition() {
		return instance.IsInTransitionImpl();
	}
	
	public static void FinishTransition() {
		instance.FinishTransitionImpl();
	}

	int GetFloorImpl() {
		return floor;
	}
	
	void StartGameImpl(int floor) {
		LoadGameScene(floor);
	}
	
	void NextFloorImpl() {
		floor++;
		// The unlock runs before the bound check, so it also runs for the number one past the last
		// floor.
		SaveGame.UnlockLevel(floor);
		if (floor <= Floor.GetFloorCount()) {
			LoadGameScene();
		} else {
			Application.LoadLevel("ending");
		}
	}
	
	void SetFloorImpl(int floor) {
		this.floor = floor;
	}
	
	bool GetCanCutCreditsImpl(){
		return cancutcredits;
	}
	void SetCanCutCreditsImpl(bool can){
		cancutcredits = can;
	}
	
	void GameOverImpl() {
		Application.LoadLevel("GameOver");
	}
	
	bool IsReverseDirectionImpl() {
		// Floor 2 gives true and floor 3 gives false.
		return floor % 2 == 0;
	}
	
	void Reset() {
		floor = 1;
		points = 0;
	}
	
	void LoadGameScene(int floor) {
		inTransition = true;
		SetFloor(floor);
		Application.LoadLevel("Game");
	}
	
	void LoadGameScene() {
		Loading.LoadScreen(DPH_Screen.Game);
	}

	void FinishTransitionImpl() {
		inTransition = false;
	}
	
	bool IsInTransitionImpl() {
		return inTransition;
	}
}
