/*
 * Caches the sibling Character component at Start for subclasses, logging an error when none
 * exists.
 */
using UnityEngine;


public class BaseCharacterController : MonoBehaviour {

    protected Character character;


    void Start()
    {
        character = GetComponent<Character>();
        if (character == null) Debug.LogError("No character attached to character controller!");
    }

   
}
