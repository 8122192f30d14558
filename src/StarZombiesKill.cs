/// <summary>
/// Holds the kills needed per floor for the kill star; StarsController never counts past them.
/// </summary>
public class StarZombiesKill
{

	public static readonly int[] zombiesDeadForEachFloor = new int[]{6, 7, 9, 10, 10, 11, 12, //1-7
		12, 12, 10, 14, 13, 12, 12, 13, 14, //8-16
		14, 15, 15, 15, 16, 17, 15, 16, 16, 16, 15, 15, 16, 16, 15, 17, 17, 15, 20, 20 //17-36
	};
}
