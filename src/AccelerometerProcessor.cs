/*
 * Base type for accelerometer handlers, each given a callback object, acceleration vector and raw
 * events.
 */
using UnityEngine;

public abstract class AccelerometerProcessor
{
    #region constructors

    protected AccelerometerProcessor() {}

    #endregion

    #region instance

    public abstract bool ProcessAcceleration(GameObject callback, Vector3 currentAccel, AccelerationEvent[] accelEvents);

    #endregion
}
