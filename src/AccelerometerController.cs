using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Singleton that reads tilt once per frame and hands it to registered processors in registration
/// order.
/// </summary>
public class AccelerometerController : MonoBehaviour
{
    private const string defaultName = "AccelerometerController";
	
    private bool processBlocked;
    private bool ignoreAccelUntilNextFrame;
    private List<AccelerometerProcessor> accelProcessors = new List<AccelerometerProcessor>();
    private Dictionary<Type, AccelerometerProcessor> mapProcessors = new Dictionary<Type, AccelerometerProcessor>();
    private Dictionary<AccelerometerProcessor, GameObject> mapCallbacks = new Dictionary<AccelerometerProcessor, GameObject>();

	private static AccelerometerController _instance = null;
	
	/// <summary>
	/// Lazily found or created on first static call, so processors can register before any scene
	/// object holds this component.
	/// </summary>
	private static AccelerometerController instance {
		get {
			if (_instance == null)
			{
				_instance = (AccelerometerController) FindObjectOfType(typeof(AccelerometerController));
				if (_instance == null) _instance = new GameObject(defaultName).AddComponent<AccelerometerController>();
			}
			return _instance;
		}
	}
	
    #region MonoBehaviour

    void Start()
    {
        Input.multiTouchEnabled = true;
    }

    void LateUpdate()
    {
        // verificar se a escala de tempo global não é maior do que zero e ignorar
        // o acelerômetro pelo próximo quadro 
        if (!(Time.timeScale > 0))
        {
            ignoreAccelUntilNextFrame = true;
        }
        if (ignoreAccelUntilNextFrame)
        {
            ignoreAccelUntilNextFrame = false;
            return;
        }

        // simular aceleração usando inputs virtuais no editor e no player desktop
        if (Application.platform != RuntimePlatform.Android 
            && Application.platform != RuntimePlatform.IPhonePlayer
            && Input.acceleration == Vector3.zero)
        {
            // criar vetor de aceleração
            Vector3 currentAccel = Vector3.zero;

            // recuperar valores de aceleração usando inputs virtuais 
            // "Horizontal" e "Vertical" (input manager + configurar joystick)
            currentAccel.x = Input.GetAxis("Horizontal");
            currentAccel.y = Input.GetAxis("Vertical");

            // processar acelerômetro, parando de manipular no caso de bloqueio
            for (int i = 0; i < accelProcessors.Count; ++i)
            {
                accelProcessors[i].ProcessAcceleration(mapCallbacks[accelProcessors[i]], currentAccel, null);
                if (processBlocked) break;
            }
            processBlocked = false;

        } // plataformas que suportam acelerômetro (Android, iOS)
        else
        {
			Vector3 currentAccel = Vector3.zero;
			
			// Remaps device axes so x is screen-horizontal in the current orientation, e.g.
			// LandscapeLeft turns raw (x, y) into (-y, x).
			switch(Screen.orientation)
			{
				case ScreenOrientation.LandscapeLeft:
					currentAccel.x = -Input.acceleration.y;
					currentAccel.y = Input.acceleration.x;
					currentAccel.z = Input.acceleration.z;
				break;
				
				case ScreenOrientation.LandscapeRight:
					currentAccel.x = Input.acceleration.y;
					currentAccel.y = -Input.acceleration.x;
					currentAccel.z = Input.acceleration.z;
				break;
				
				case ScreenOrientation.PortraitUpsideDown:
					currentAccel.x = -Input.acceleration.x;
					currentAccel.y = -Input.acceleration.y;
					currentAccel.z = Input.acceleration.z;
				break;

				case ScreenOrientation.Portrait:
					currentAccel = Input.acceleration;
				break;	
				
				default:
					currentAccel = Input.acceleration;
				break;
			}
			
            // processar aceleração, parando de manipular no caso de bloqueio
            for (int i = 0; i < accelProcessors.Count; ++i)
            {
                accelProcessors[i].ProcessAcceleration(mapCallbacks[accelProcessors[i]], currentAccel, Input.accelerationEvents);
                if (processBlocked) break;
            }
            processBlocked = false;
        }
    }

    #endregion

    #region static

    /// <summary>
    /// The priority argument is not used; order is registration order. A type already registered is
    /// ignored, so the first callback wins.
    /// </summary>
    public static void AddAccelerometerProcessor(int priority, Type type, GameObject callback)
    {
        // verificar processador com o tipo dado já existe no mapa
        if (HasAccelerometerProcessor(type)) return;

        // adicionar processador aos mapas e à lista de processadores
        instance.mapProcessors.Add(type, (AccelerometerProcessor)Activator.CreateInstance(type));
        // All three collections must stay in step, since the frame loop indexes mapCallbacks by
        // each listed processor.
        instance.accelProcessors.Add(instance.mapProcessors[type]);
        instance.mapCallbacks.Add(instance.mapProcessors[type], callback);
    }

    public static void AddAccelerometerProcessor(Type type, GameObject callback)
    {
        // Middle of the int range, so callers without a priority get a neutral value.
        AddAccelerometerProcessor(1073741823, type, callback);
    }

    public static bool HasAccelerometerProcessor(Type type)
    {
        return instance.mapProcessors.ContainsKey(type);
    }

    public static void RemoveAccelerometerProcessor(Type type)
    {
        // verificar processador com o tipo dado não existe no mapa
        if (!HasAccelerometerProcessor(type)) return;

        // remover processador dos mapas e da lista de processadores
        instance.accelProcessors.Remove(instance.mapProcessors[type]);
        instance.mapCallbacks.Remove(instance.mapProcessors[type]);
        instance.mapProcessors.Remove(type);
    }

    public static void Block()
    {
        instance.processBlocked = true;
    }

    public static void IgnoreAccelUntilNextFrame()
    {
        instance.ignoreAccelUntilNextFrame = true;
    }

    #endregion
}
