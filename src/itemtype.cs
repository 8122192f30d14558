/// <summary>
/// Two item kinds; Scenes sets one on each item button's clickitem.
/// </summary>
public enum itemtype
{
	power,
	isolante
}
