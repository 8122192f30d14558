using System.Collections.Generic;
using UnityEngine;

public class EntranceDoor : MonoBehaviour
{

    public Placeholder placeholder;

    /// <summary>
    /// The clip's frame event "SpawnPlayer" spawns the player through the placeholder, so the spawn
    /// is timed to the door animation.
    /// </summary>
    static Dictionary<string, int> ct;

    void Start()
    {
        tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
        if (animator == null)
        {
            Debug.LogError("No sprite attached to entrance door!");
        }
        animator.AnimationEventTriggered += AnimationEventHandler;
    }

    void AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {
        switch (clip.frames[frameNum].eventInfo)
        {
            case "SpawnPlayer":
                placeholder.Spawn();
                break;

        }
    }
    
}
