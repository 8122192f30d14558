/*
 * Wraps PlayerPrefs for per-level stars, scores and first-run flags, and caches the total star
 * count across all floors. Each level can earn three separate stars (damage, time and kill), each
 * stored under its own key as 0 or 1. A floor counts as locked while the total falls short of its
 * star requirement.
 */
using UnityEngine;

public class SaveGame {
	
	protected static string STARS_DAMAGE_KEY_PREFIX = "DamageStar";
	protected static string STARS_TIME_KEY_PREFIX = "TimeStar";
	protected static string STARS_KILL_KEY_PREFIX = "KillStar";
	protected static string SCORE_KEY_PREFIX = "score";
	protected static string LOCK_KEY_PREFIX = "lockLevel";

	/// <summary>
	/// Holds the last computed sum and is only valid while starsAmountChanged is false.
	/// </summary>
	protected static int totalStars = 0;
	/// <summary>
	/// TotalStars is cached; every star setter and DeleteAll set this flag so the next read adds up
	/// the stars again.
	/// </summary>
	protected static bool starsAmountChanged = true;

	public static int GetStars(int levelNumber) 
	{
		// Missing keys read as 0, so a level returns 0 to 3.
		return PlayerPrefs.GetInt(STARS_DAMAGE_KEY_PREFIX + levelNumber.ToString(), 0)
		+ PlayerPrefs.GetInt(STARS_TIME_KEY_PREFIX + levelNumber.ToString(), 0)
		+ PlayerPrefs.GetInt(STARS_KILL_KEY_PREFIX + levelNumber.ToString(), 0);
	}
	
	public static void SetStarsDamage(int levelNumber) 
	{
		PlayerPrefs.SetInt(STARS_DAMAGE_KEY_PREFIX + levelNumber.ToString(), 1);
		starsAmountChanged = true;
	}
	
	public static void SetStarsTime(int levelNumber) 
	{
		PlayerPrefs.SetInt(STARS_TIME_KEY_PREFIX + levelNumber.ToString(), 1);
		starsAmountChanged = true;
	}
	
	public static void SetStarsKill(int levelNumber) 
	{
		PlayerPrefs.SetInt(STARS_KILL_KEY_PREFIX + levelNumber.ToString(), 1);
		starsAmountChanged = true;
	}

	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
		starsAmountChanged = true;
	}

	public static bool GetEverPlayed()
	{
		return PlayerPrefs.GetInt("EverPlayed", 0) == 1;
	}
	
	public static void SetEverPlayed()
	{
		PlayerPrefs.SetInt("EverPlayed", 1);
	}
	
	public static bool GetEverSawTutorial()
	{
		return PlayerPrefs.GetInt("EverSawTutorial", 0) == 1;
	}
	
	public static void SetEverSawTutorial()
	{
		PlayerPrefs.SetInt("EverSawTutorial", 1);
	}

	public static int TotalStars
	{
		get
		{
			if (!starsAmountChanged)
			{
				return totalStars;
			}
			
			totalStars = 0;

			// Sums levels 1 through the floor count.
			for (int i = Floor.GetFloorCount(); i > 0; i--)
			{
				totalStars += SaveGame.GetStars(i);
			}

			starsAmountChanged = false;
			return totalStars;
		}
	}
	
	public static int GetScore(int levelNumber)
	{
		return PlayerPrefs.GetInt(SCORE_KEY_PREFIX + levelNumber.ToString(), 0);
	}
	
	public static void SetScore (int levelNumber, int score)
	{
		PlayerPrefs.SetInt(SCORE_KEY_PREFIX + levelNumber.ToString(), score);
	}

	public static bool isLocked(int levelNumber)
	{
		// levelNumber is 1-based, so level 1 reads the first requirement; with a requirement of 6
		// and 5 stars in total, that level stays locked.
		if(StarLocks.starsToUnlockEachFloor[levelNumber - 1] > TotalStars)
			return true;
		
		return false;
	}
	
	// This function is obsolete
	[System.Obsolete("Do not use this function. Update the star count instead.")]
	public static void UnlockLevel (int levelNumber)
	{
		// Writes under the reversed floor number: with 10 floors, level 3 stores lockLevel8.
		PlayerPrefs.SetInt(LOCK_KEY_PREFIX + (Floor.GetFloorCount() - levelNumber + 1).ToString(), 
			0);
	}
	
}
