/// <summary>
/// Three sound states; normal is zero, so it is the default.
/// </summary>
public enum SoundState
{
	normal,
	modified1,
	modified2
}
