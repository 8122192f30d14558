/*
 * Removes its own game object as soon as the scene starts.
 */
using UnityEngine;

public class DestroyOnLoad : MonoBehaviour
{
    void Start()
    {
        Destroy(this.gameObject);
    }

}
