/*
 * Toggles sound on each click by setting the global AudioListener volume to 1 or 0 and swapping
 * the button's sprites to match.
 */
using UnityEngine;

public class SomOnOffBtn : MonoBehaviour 
{
		public UIImageButton mybtn;
		/// <summary>
		/// Static, so every instance shares one on/off state for the whole session.
		/// </summary>
		static bool on = true;
		void  OnClick ()
		{

				on = !on;

				if (on) {
						AudioListener.volume = 1;
						mybtn.normalSprite = "bt_som0001";
						mybtn.hoverSprite  = "bt_som0001";
						mybtn.pressedSprite = "bt_som0002";

				}
				else 
				{
						AudioListener.volume = 0;
						mybtn.normalSprite = "bt_som0003";
						mybtn.hoverSprite  = "bt_som0003";
						mybtn.pressedSprite = "bt_som0004";

				}

		// Cycling enabled makes the button apply its new sprite names.
		mybtn.enabled = false; 
		mybtn.enabled = true;

	}
}
