/*
 * Turns a press and drag on an NGUI widget into a stick offset from a base found by name at Start.
 * OnPress starts tracking only for touches at world y 2.9 or below, and OnDrag refreshes the touch
 * point from NGUI's last raycast hit. Update then places the stick at the base, at the touch, or
 * on the stickRadius edge towards the touch. NormalizedAxisValue reads that offset back, divided
 * by stickRadius.
 */
using UnityEngine;

public class AnalogStick : MonoBehaviour {

	public	bool	changeTransparency;

	/// <summary>
	/// Touches this close to the base leave the stick centred, so the axis reads zero.
	/// </summary>
	public	float	deadZoneRadius = 0.1f;
	public	float	stickRadius = 1.0f;

	private GameObject	stickBase;
	public GameObject	stick;

	/// <summary>
	/// True only between an accepted press and its release; while false, Update leaves the stick
	/// where it is.
	/// </summary>
	private bool		updateStick = false;
	private Vector3		touchPos;
	
	/// <summary>
	/// Turning input back on cancels any tracking, recentres the stick and fades both sprites to
	/// alpha 0.3.
	/// </summary>
	public void setignoreinput(bool ig)
	{
		ignoreInput=ig;
		if(!ignoreInput)
		{

			updateStick = false;
			stick.transform.position = stickBase.transform.position;
			stickBase.GetComponentInChildren<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
			stick.GetComponentInChildren<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
		}
		
	}
	void Start()
	{
		// Every other member except OnDrawGizmos uses stickBase without a null check, so the scene
		// needs an object named "StickBase".
		stickBase  = GameObject.Find("StickBase");
		Debug.Log(stickBase);
	}


	
	void OnDrawGizmos() 
	{
		// Before Start there is no base to draw around.
		if(stickBase == null)
			return;
		Gizmos.DrawWireSphere(stickBase.transform.position, deadZoneRadius);
		Gizmos.DrawWireSphere(stickBase.transform.position, stickRadius);
	}
	
	void Update()
	{
		if(updateStick)
		{
			// Inside the dead zone the stick snaps to the centre; between the two radii it goes
			// to the touch, and beyond stickRadius to the edge towards it.
			if(Vector3.Distance(stickBase.transform.position, touchPos) <= deadZoneRadius)
			{
				stick.transform.position = stickBase.transform.position; 
			}
			else
			{
				if(Vector3.Distance(stickBase.transform.position, touchPos) > stickRadius)
				{
					stick.transform.position = Vector3.MoveTowards(stickBase.transform.position, touchPos, stickRadius);
				}
				else
					stick.transform.position = touchPos;
			}
		}
	}

	private bool ignoreInput;

	void OnPress(bool isPressed)
	{
		if(ignoreInput)
			return;

		updateStick = isPressed;
		
		if(updateStick)
		{
			touchPos = GetTouchPos();

			// A press above this height clears updateStick at once, so the stick does not follow
			// it.
			if(touchPos.y <= 2.9f)
			{
				if(changeTransparency)
				{
					stickBase.GetComponentInChildren<UISprite>().color = Color.white;
					stick.GetComponentInChildren<UISprite>().color = Color.white;
				}
			}
			else
			{
				updateStick = false;
			}
		}
		else
		{
			if(changeTransparency)
			{
				stickBase.GetComponentInChildren<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
				stick.GetComponentInChildren<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
			}
			// Recentring on release makes NormalizedAxisValue return zero until the next press.
			stick.transform.position = stickBase.transform.position; 
		}
	}


	void OnDrag(Vector2 delta)
	{
		if(ignoreInput)
			return;

		if(updateStick)
			touchPos = GetTouchPos();
	}

	Vector3 GetTouchPos()
	{
		// The world point of NGUI's last raycast hit, which is what the stick follows.
		return UICamera.lastHit.point;
	}

	public Vector2 NormalizedAxisValue
	{
		get 
		{		
			// z is ignored. Example: stickRadius 2 and the stick 1.2 right and 1.6 below the base
			// give (0.6, -0.8). While Update places the stick, each component stays within -1 to
			// 1.
			Vector2 val = new Vector2(stick.transform.position.x - stickBase.transform.position.x, stick.transform.position.y - stickBase.transform.position.y);
			Vector2 normalized = new Vector2( val.x / stickRadius, val.y / stickRadius);

			return normalized;
		}
	}
}
