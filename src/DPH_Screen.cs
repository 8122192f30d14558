/// <summary>
/// An enum of four screen names, numbered from zero in order.
/// </summary>
public enum DPH_Screen
{
	Game,
	LevelSelect,
	MainMenu,
	Creditos
}
