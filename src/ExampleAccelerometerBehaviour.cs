/*
 * Registers an example processor for this object and logs each acceleration that the processor
 * sends back through Accelerate.
 */
using UnityEngine;

public class ExampleAccelerometerBehaviour : MonoBehaviour {
	void Start () {
		AccelerometerController.AddAccelerometerProcessor(100, typeof(ExampleAccelerometerProcessor), gameObject);
	}
	
	void Update () {
		
	}

	void Accelerate(Vector3 acceleration)
	{
		Debug.Log("Acceleration: " + acceleration);
	}
}
