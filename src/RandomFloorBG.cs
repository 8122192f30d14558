/*
 * Picks the floor button's background sprite from its lock state. Floor 1 uses 12 or 01, locked
 * floors pick a number from 13 to 20, and unlocked floors pick from 2 to availableSprites minus
 * one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RandomFloorBG : MonoBehaviour {
	[Range(1, 20)]
	public int availableSprites;
	public int lastLevelSpriteNumber;
	public string spriteNamePrefix = "arqAndares00";
	private LoadLevelButton loadLevelButton;
	private UISprite sprite;
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<UISprite>();
		loadLevelButton = transform.parent.GetComponent<LoadLevelButton>();
		
		if (loadLevelButton.levelNumber == 1) {
			sprite.spriteName = spriteNamePrefix + (SaveGame.isLocked(1) ? "12" : "01");
		} else {
			// Integer Random.Range excludes its upper bound. Numbers below 10 get a leading zero,
			// so 7 becomes the prefix plus "07".
			int newNumber = SaveGame.isLocked(loadLevelButton.levelNumber) ? Random.Range(13,21) : Random.Range(2, availableSprites);
			sprite.spriteName = spriteNamePrefix + (newNumber < 10 ? "0" + newNumber : newNumber.ToString());
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
