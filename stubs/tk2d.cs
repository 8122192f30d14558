// Stand-in for the 2D Toolkit package (tk2d), not the real package: an animator that plays the
// clips the host gives it as frames pass, raising frame events and completion, and a text mesh.
using System;
using UnityEngine;

/// <summary>
/// Clips advance in Update by deltaTime times fps, one frame per whole unit of clip time; Once
/// clips stop on their last frame and raise AnimationCompleted, Loop clips wrap, and a frame-event
/// handler that replays or stops the animator ends that frame's stepping.
/// </summary>
public class tk2dSpriteAnimationFrame
{
    public string eventInfo = string.Empty;
}

public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name;
    public float fps = 10;
    public WrapMode wrapMode = WrapMode.Loop;
    public tk2dSpriteAnimationFrame[] frames;

    public tk2dSpriteAnimationClip() { }

    /// <summary>The stand-in's own: a clip of that many frames; events are set on frames[i].eventInfo.</summary>
    public tk2dSpriteAnimationClip(string name, int frameCount, float fps, WrapMode wrapMode)
    {
        this.name = name;
        this.fps = fps;
        this.wrapMode = wrapMode;
        frames = new tk2dSpriteAnimationFrame[frameCount];
        for (int i = 0; i < frameCount; i++) frames[i] = new tk2dSpriteAnimationFrame();
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
    public int defaultClipId;
    /// <summary>Set in the scene: the animator plays its default clip when it starts.</summary>
    public bool playAutomatically;

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    private tk2dSpriteAnimationClip current;
    private float clipTime;
    private int frame = -1;
    private int plays;

    public bool Playing { get; private set; }
    public tk2dSpriteAnimationClip CurrentClip { get { return current; } }
    public int CurrentFrame { get { return Math.Max(frame, 0); } }
    public tk2dSpriteAnimationClip DefaultClip { get { return clips.Length > defaultClipId ? clips[defaultClipId] : null; } }

    void Start() { if (playAutomatically) Play(); }

    public void Play() { Play(current ?? DefaultClip, 0); }

    public void Play(string name)
    {
        tk2dSpriteAnimationClip clip = Array.Find(clips, c => c.name == name);
        if (clip == null) { Debug.LogWarning("tk2d: no clip named " + name + " on " + gameObject.name); return; }
        Play(clip, 0);
    }

    /// <summary>Plays the current (or default) clip from that many seconds in.</summary>
    public void PlayFrom(float clipStartTime) { Play(current ?? DefaultClip, clipStartTime); }

    void Play(tk2dSpriteAnimationClip clip, float startTime)
    {
        if (clip == null) return;
        current = clip;
        clipTime = startTime * clip.fps;
        frame = (int)clipTime - 1;
        Playing = true;
        plays++;
    }

    public void Stop() { Playing = false; }

    public void SetFrame(int currFrame)
    {
        current = current ?? DefaultClip;
        if (current == null) return;
        frame = Math.Min(currFrame, current.frames.Length - 1);
        clipTime = frame;
    }

    void Update()
    {
        if (!Playing || current == null || current.frames.Length == 0) return;
        int play = plays;
        clipTime += Time.deltaTime * current.fps;
        int n = current.frames.Length;
        while (frame + 1 <= (int)clipTime)
        {
            if (frame + 1 >= n)
            {
                if (current.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
                {
                    clipTime -= n;
                    frame = -1;
                    continue;
                }
                Playing = false;
                frame = n - 1;
                if (AnimationCompleted != null) AnimationCompleted(this, current);
                return;
            }
            frame++;
            if (!string.IsNullOrEmpty(current.frames[frame].eventInfo) && AnimationEventTriggered != null)
            {
                AnimationEventTriggered(this, current, frame);
                if (play != plays || !Playing) return;
            }
        }
    }
}

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    /// <summary>
    /// Commit does nothing in this stub, whereas in 2D Toolkit it rebuilds the mesh from the text.
    /// </summary>
    public void Commit() { }
}
