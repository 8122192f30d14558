/*
 * Holds time limits in seconds per floor; finishing at or under a floor's value earns its time
 * star.
 */
using UnityEngine;

public class StarTimes {

	public static readonly float[] secondsForEachFloor = new float[]{ 40, 38, 42, 43, 45, 50, 62, //1-7
																				61, 62, 60, 62, 68, 64, 62, 67, 75, //8-16
																				75, 90, 110, 120, 130, 135, 120, 135, 135, 150, 150, 150, 150, 165, 165, 165, 165, 180, 180, 180}; //17-36;
}
