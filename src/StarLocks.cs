/*
 * Holds star thresholds per floor: 36 entries falling from 79 to 0.
 */
using UnityEngine;

public class StarLocks {
	
	public static readonly int[] starsToUnlockEachFloor = new int[]{ 79, 76, 72, 69, 66, 63, 59, 54, 51, 48, 45, 43, 40, 37, 35, 32, 30, 28, 25, 23, 21, 19, 17, 15, 13, 11, 9, 7, 5, 3, 2, 1, 0, 0, 0, 0};
}
