using UnityEngine;
#if UNITY_WINRT  && !UNITY_EDITOR
using MarkerMetro.Unity.WinLegacy.IO;
#else
#endif
using System;
using System.Collections.Generic;

public class Gamepad : MonoBehaviour {    

	public enum Button
	{
		Up = 0,
		Right = 1,
		Down = 2,
		Left = 3,
		Punch = 4,
		BackPunch = 5,
		Shake = 6
	};

	enum ButtonState
	{
		Down,
		Up,
		Pressed,
		None
	};

	private const string defaultName = "Controller";
	private static Gamepad _instance = null;

	#region Events
	public static event Action<Button> GamePadButtonPressed;
	public static event Action<Button> GamePadButtonReleased;
	#endregion

	#region Fields
	public bool useKeyBoard = false;
	private Dictionary<Button, ButtonState> buttonsState = new Dictionary<Button, ButtonState>();
	private Vector2 axisState = Vector2.zero;
	#endregion

	#region Keyboard Map
	private Dictionary<Button, KeyCode> buttonsKeyboardMap = new Dictionary<Button, KeyCode>();
	#endregion
	
	#region Properties
	private static Gamepad instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(Gamepad)) as Gamepad;
				if (_instance == null)
				{
					_instance = new GameObject { name = defaultName }.AddComponent<Gamepad>();
				}
			}

			return _instance;
		}
	}
	#endregion
	
	#region Public Methods
	public static bool GetButtonDown(Button button)
	{
		return instance.GetButtonDownImpl(button);
	}
	
	public static bool GetButtonUp(Button button)
	{
		return instance.GetButtonUpImpl(button);
	}
	
	public static bool GetButton(Button button)
	{
		return instance.GetButtonImpl(button);
	}
	
	public static void ButtonPressed(Button button)
	{
		instance.ButtonPressedImpl(button);
	}
	
	public static void ButtonReleased(Button button)
	{
		instance.ButtonReleasedImpl(button);
	}
	
	public static Vector2 GetAxis()
	{
		return instance.GetAxisImpl();
	}
	
	public static void SetAxis(Vector2 axis)
	{
		instance.SetAxisImpl(axis);
	}
	#endregion
	
	#region Unity Methods
	void Awake()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
		   useKeyBoard=false;

		CreateKeyboardMap();

		foreach(Button button in EnumHelper.ToValuesArray<Button>())
		{
			buttonsState.Add(button, ButtonState.None);
		}
		
	}
	
	void Update()
	{
		if(Application.isWebPlayer||useKeyBoard)
		{
			UpdateFromKeyboard();
		}
	}	
	
	void LateUpdate()
	{
		axisState = Vector2.zero;
	}
	#endregion
	
	#region Keyboard Methods
	void UpdateFromKeyboard()
	{
		foreach(Button button in EnumHelper.ToValuesArray<Button>())
		{
			KeyCode buttonKeyCode = buttonsKeyboardMap[button];
			if(Input.GetKey(buttonKeyCode))
			{
				if(Input.GetKeyDown(buttonKeyCode))
				{
					buttonsState[button] = ButtonState.Down;
				}
				else
				{
					buttonsState[button] = ButtonState.Pressed;
				}
				
				if(GamePadButtonPressed != null)
				{
					GamePadButtonPressed(button);
				}
			}
			else if(Input.GetKeyUp(buttonKeyCode))
			{
				if(buttonsState[button] == ButtonState.Pressed && GamePadButtonReleased != null)
				{
					GamePadButtonReleased(button);
				}
				
				buttonsState[button] = ButtonState.Up;
			}
			else
			{
				buttonsState[button] = ButtonState.None;
			}
		}
			
		Vector2 axis = axisState;
		
		if(GetButton(Gamepad.Button.Up))
		{
			axis.y = 1;
		}
		
		if(GetButton(Gamepad.Button.Down))
		{
			axis.y = -1;
		}
		
		if(GetButton(Gamepad.Button.Right))
		{
			axis.x = 1;
		}
		
		if(GetButton(Gamepad.Button.Left))
		{
			axis.x = -1;
		}
		
		axisState = axis;
	}
	
	void CreateKeyboardMap()
	{
		buttonsKeyboardMap.Add(Button.Up, KeyCode.UpArrow);
		buttonsKeyboardMap.Add(Button.Down, KeyCode.DownArrow);
		buttonsKeyboardMap.Add(Button.Right, KeyCode.RightArrow);
		buttonsKeyboardMap.Add(Button.Left, KeyCode.LeftArrow);
		buttonsKeyboardMap.Add(Button.Punch, KeyCode.A);
		buttonsKeyboardMap.Add(Button.BackPunch, KeyCode.S);
		buttonsKeyboardMap.Add(Button.Shake, KeyCode.Space);
	}
	#endregion

	#region Private Methods
	private bool GetButtonDownImpl(Button button) 
	{
		ButtonState state = buttonsState[button];
		
		return state == ButtonState.Down;
	}
	
	private bool GetButtonUpImpl(Button button) 
	{
		ButtonState state = buttonsState[button];
		
		return state == ButtonState.Up;
	}
	
	private bool GetButtonImpl(Button button) 
	{
		ButtonState state = buttonsState[button];
		
		return state == ButtonState.Pressed || state == ButtonState.Down;
	}
	
	private Vector2 GetAxisImpl() 
	{
		return axisState;
	}
	
	private void SetAxisImpl(Vector2 axisValue) 
	{
		axisState = axisValue;
	}
	
	private void ButtonPressedImpl(Button button)
	{
		ButtonState state = buttonsState[button];
		
		switch(state)
		{
		case ButtonState.Down:
			state = ButtonState.Pressed;
			break;
			
		case ButtonState.Up:
		case ButtonState.None:
			state = ButtonState.Down;
			break;
		}
		
		buttonsState[button] = state;
		
		if(GamePadButtonPressed != null)
		{
			GamePadButtonPressed(button);
		}
	}
	
	private void ButtonReleasedImpl(Button button)
	{
		ButtonState state = buttonsState[button];
		
		switch(state)
		{
		case ButtonState.Down :
		case ButtonState.Pressed :
			state = ButtonState.Up;
			break;
			
		case ButtonState.Up:
			state = ButtonState.None;
			break;
		}
		
		buttonsState[button] = state;
		
		if(GamePadButtonReleased != null)
		{
			GamePadButtonReleased(button);
		}
	}
	#endregion
}
