/*
 * Scrolls a foreground sprite against the camera's horizontal motion for parallax. When the sprite
 * leaves the screen on the trailing side, it gets a new random frame, height and scale and is
 * moved just beyond the leading edge. Which edge is which flips with Score.IsReverseDirection. The
 * last camera position is kept between frames, so only each frame's camera movement is applied.
 */
using System;
using UnityEngine;

public class FirstPlane : MonoBehaviour
{
    Camera cam;

    Vector3 lastCamPosition;

    tk2dSpriteAnimator animator;

    int currentFrame = -1;
    
	public float relative = 1.0f;
    void Start()
    {
        cam = Camera.main;
        lastCamPosition = cam.transform.position;
        animator = GetComponent<tk2dSpriteAnimator>();               
    }

    void Update()
    {
        float deltaX = cam.transform.position.x - lastCamPosition.x;

		Vector3 np = transform.position;		
        // With relative 1, a one-unit camera move to the right moves the sprite one unit left in
        // the world; with 0 it stays put in the world.
        np.x -= deltaX*relative;
		
		transform.position = np;
		
        lastCamPosition = cam.transform.position;
        
        if (OutOfScreen())
        {
            Reset();
        }
    }

    void Reset()
    {        
        int nextFrame = UnityEngine.Random.Range(0, animator.DefaultClip.frames.Length);

        // Re-roll until the frame differs from the current one, so the same picture never shows
        // twice in a row.
        while (nextFrame == currentFrame)
        {
            nextFrame = UnityEngine.Random.Range(0, animator.DefaultClip.frames.Length);
        }

        
        currentFrame = nextFrame;

        animator.SetFrame(currentFrame);

        // Frames not listed below keep their previous height and scale.
        if (currentFrame == 3)
        {
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			transform.localScale = Vector3.one;
        }
        else if (currentFrame == 0 || 
			currentFrame == 1 || 
			currentFrame == 2 || 
			currentFrame == 5 || 
			currentFrame == 6)
        {
            transform.position = new Vector3(transform.position.x, -0.13f, transform.position.z);
			transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);	
        }
        else if (currentFrame == 4)
        {
            transform.position = new Vector3(transform.position.x, 0.6f, transform.position.z);
			
			transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
        }

        Vector3 pos = transform.position;

        if (Score.IsReverseDirection() )
        {
            pos.x -= this.renderer.bounds.max.x - cam.ViewportToWorldPoint(Vector3.zero).x;
        }
        else
        {
            pos.x += cam.ViewportToWorldPoint(Vector3.one).x - this.renderer.bounds.min.x;
        }

        transform.position = pos;
    }

    bool OutOfScreen()
    {
        if (Score.IsReverseDirection())
        {
            return this.renderer.bounds.min.x > cam.ViewportToWorldPoint(Vector3.one).x;
        }
        else
        {
            return renderer.bounds.max.x < cam.ViewportToWorldPoint(Vector3.zero).x;
        }

    }
}
