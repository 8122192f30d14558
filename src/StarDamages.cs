/// <summary>
/// For each floor from 1 to 36, holds the most hits the player may take and still earn that floor's
/// damage star.
/// </summary>
public class StarDamages
{
	public static readonly int[] numDamagesForEachFloor = new int[]{ 0, 0, 0, //1-3
																	1, 1, 1, //4-6
																	2, 2, 2, //7-9
																	3, 3, 3, 3, //10 - 13
																	4, 4, 4, //14 - 16
																	5, 5, 5, 5, //17 - 20
																	6, 6, 6, 6, //21 - 24
																	7, 7, 7, 7, //25 - 28
																	8, 8, 8, 8, //29 - 32
																	9, 9, 9, 9}; //33 - 36.
}
