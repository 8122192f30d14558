/*
 * Spawns the player through a placeholder when the door's sprite animation reaches a frame tagged
 * with the SpawnPlayer event.
 */
using UnityEngine;

public class EntranceDoor : MonoBehaviour
{

    public Placeholder placeholder;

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
        // Only the SpawnPlayer event name is acted on; frames carrying any other event are
        // ignored.
        switch (clip.frames[frameNum].eventInfo)
        {
            case "SpawnPlayer":
                placeholder.Spawn();
                break;

        }
    }
    
}
