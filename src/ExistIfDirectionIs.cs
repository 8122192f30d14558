using UnityEngine;

/// <summary>
/// Keeps its game object only when the level's scroll direction, reverse or not, matches the chosen
/// direction, and otherwise destroys it at Awake.
/// </summary>
public class ExistIfDirectionIs : MonoBehaviour {
	public enum Directions
	{
		LeftToRight ,
		RightToLeft
	};
	
	public ExistIfDirectionIs.Directions direction;
	
	void Awake()
	{
		if(direction == ExistIfDirectionIs.Directions.LeftToRight)
		{
			if(Score.IsReverseDirection())
				Destroy(gameObject);
		}
		else 
		if(direction == ExistIfDirectionIs.Directions.RightToLeft)
		{
			if(!Score.IsReverseDirection())
				Destroy(gameObject);
		}
	}
}
