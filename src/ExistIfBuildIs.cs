/*
 * Removes its game object at Awake when the running platform doesn't match the chosen build type.
 */
using UnityEngine;

public class ExistIfBuildIs : MonoBehaviour 
{
	public enum BuildType
	{
		TouchScreen,
		Keyboard
	};
	
	public ExistIfBuildIs.BuildType bd;
	
	public bool showOnEditor = true;
	
	void Awake()
	{
		// In the editor this check is skipped while showOnEditor is set, so both variants stay
		// visible there.
		if(showOnEditor && Application.isEditor)
		{
			return;
		}
		
		// Android, iPhone and WP8 count as touchscreen; every other platform counts as keyboard.
		if(bd == ExistIfBuildIs.BuildType.TouchScreen)
		{
			if(Application.platform != RuntimePlatform.Android &&
				Application.platform != RuntimePlatform.IPhonePlayer &&
				Application.platform != RuntimePlatform.WP8Player
			)
			{
				Destroy(this.gameObject);
			}
		}
		else
		{
			if(bd == ExistIfBuildIs.BuildType.Keyboard)
			{
				if(Application.platform == RuntimePlatform.Android ||
					Application.platform == RuntimePlatform.IPhonePlayer
					|| Application.platform == RuntimePlatform.WP8Player
				)
				{
					Destroy(this.gameObject);
				}
			}
		}
	}
}
