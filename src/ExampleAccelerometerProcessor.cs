/*
 * Forwards the current acceleration unchanged to the callback object's Accelerate method by
 * message.
 */
using UnityEngine;

public class ExampleAccelerometerProcessor : AccelerometerProcessor {

    public override bool ProcessAcceleration(GameObject callback, Vector3 currentAccel, AccelerationEvent[] accelEvents)
	{
		callback.SendMessage("Accelerate", currentAccel);

		return true;
	}
}
