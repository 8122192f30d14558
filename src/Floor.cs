/*
 * Keeps an ordered table of floor layouts and answers by floor number counted from 1.
 * GetFloorCount gives the table's length, and GetFloor returns the block sequence that the chosen
 * entry's FloorData builds. Floors 31 to 36 repeat the layouts of floors 21 to 26.
 */
using UnityEngine;

/// <summary>
/// The building's floors, floor 1 first. A floor's blocks are prefabs under Prefabs/LevelBlocks/
/// named "type-piece"; the count matches the per-floor star tables (36).
/// </summary>
public class Floor
{
	/// <summary>
	/// The index is the floor number minus 1. Each entry pairs a block type with a layout string
	/// that FloorData turns into block names.
	/// </summary>
	private static readonly FloorData[] floors = new FloorData[]{
		new FloorData("Escritorio", "A,B"), //1
		new FloorData("Escritorio", "A,B,C"), //2
		new FloorData("Escritorio", "A,B;C"), //3
		new FloorData("Escritorio", "A,B,C;D"), //4
		new FloorData("Escritorio", "A,B;C,D"), //5
		new FloorData("Escritorio", "A,B,C;D,E"), //6
		new FloorData("Escritorio", "A,B,C,D;E"), //7
		new FloorData("Escritorio", "A,B;C,D;E"), //8
		new FloorData("Escritorio", "A,B,C;D,E,F"), //9
		new FloorData("Escritorio", "A,B,C,D;E,F"), //10
		new FloorData("Laboratorio", "A,B"), //11
		new FloorData("Laboratorio", "A,B,C"), //12
		new FloorData("Laboratorio", "A,B;C"), //13
		new FloorData("Laboratorio", "A,B,C;D"), //14
		new FloorData("Laboratorio", "A,B;C,D"), //15
		new FloorData("Laboratorio", "A,B,C;D,E"), //16
		new FloorData("Laboratorio", "A,B,C,D;E"), //17
		new FloorData("Laboratorio", "A,B;C,D;E"), //18
		new FloorData("Laboratorio", "A,B,C;D,E,F"), //19
		new FloorData("Laboratorio", "A,B,C,D;E,F"), //20
		new FloorData("Cobertura", "A,B"), //21
		new FloorData("Cobertura", "A,B,C"), //22
		new FloorData("Cobertura", "A,B;C"), //23
		new FloorData("Cobertura", "A,B,C;D"), //24
		new FloorData("Cobertura", "A,B;C,D"), //25
		new FloorData("Cobertura", "A,B,C;D,E"), //26
		new FloorData("Cobertura", "A,B,C,D;E"), //27
		new FloorData("Cobertura", "A,B;C,D;E"), //28
		new FloorData("Cobertura", "A,B,C;D,E,F"), //29
		new FloorData("Cobertura", "A,B,C,D;E,F"), //30
		new FloorData("Cobertura", "A,B"), //31
		new FloorData("Cobertura", "A,B,C"), //32
		new FloorData("Cobertura", "A,B;C"), //33
		new FloorData("Cobertura", "A,B,C;D"), //34
		new FloorData("Cobertura", "A,B;C,D"), //35
		new FloorData("Cobertura", "A,B,C;D,E"), //36
	};

	/// <summary>
	/// This gives 36 with the table above. Program uses it to count star slots down from the top
	/// floor.
	/// </summary>
	public static int GetFloorCount()
	{
		return floors.Length;
	}

	public static string[] GetFloor(int floor)
	{
		// A floor of 0, or one greater than the count, indexes outside the array and throws
		// IndexOutOfRangeException.
		return floors[floor - 1].GenerateBlocksSequence();
	}
}
