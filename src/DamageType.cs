/// <summary>
/// An enum with one value, Normal, which is also its default.
/// </summary>
public enum DamageType
{
	Normal
}
