/// <summary>
/// Three repelent kinds; none is zero, so it is the default.
/// </summary>
public enum Repelent
{
	none,
	flame,
	eletricity
}
