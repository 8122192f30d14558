/*
 * Moves an object vertically with a followed camera, scaled down by reduceFactor. It reads its own
 * current height back each frame, so each result feeds the next.
 */
using UnityEngine;

public class MoveAlongCamera : MonoBehaviour
{
    public Transform followCamera;
    public float reduceFactor;

    Vector3 initialPosition;

    float initialOffset;

    void Start()
    {
        initialPosition = transform.position;
        initialOffset = transform.position.y - followCamera.position.y;
    }

    void Update()
    {
        transform.position = new Vector3(transform.position.x, initialPosition.y - (initialOffset - ( transform.position.y - followCamera.position.y))  / reduceFactor, transform.position.z);
    }
}
