/// <summary>
/// Six hit kinds. None is zero, so a default Damage means no hit.
/// </summary>
public enum Damage
{
	None,
	Normal,
	Strong,
	Super,
	Repelent1,
	Repelent2
}
