/*
 * Gives every hero test the same start and short verbs for driving the game: reset the engine,
 * saved progress and floor, step frames of 1/30 second, hold keys, start a floor through the
 * program's own scene building, and place or inspect zombies. Tests run one at a time because the
 * engine, input and prefs are static and shared.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared set-up: each test starts on an empty stand-in engine with no saved progress, on floor 1.
/// Floors are the example's "Game" scene, built as the program builds it.
/// </summary>
public abstract class GameTest
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Environment.ProcessId + ".txt"));
    }

    protected GameTest()
    {
        Engine.Reset();
        SaveGame.DeleteAll();
        Score.SetFloor(1);
        // A fixed seed keeps any random choice the game makes the same from run to run.
        UnityEngine.Random.InitState(7);
        Debug.messages.Clear();
    }

    protected static void Run(int frames = 1) { Engine.Run(frames, 1f / 30); }

    protected static string Level { get { return Application.loadedLevelName; } }

    protected static GameObject Make(string name, Transform parent = null) { return Scenes.Make(name, parent); }

    protected static T Add<T>(string name) where T : Component { return Make(name).AddComponent<T>(); }

    protected static void Click(Component c) { c.SendMessage("OnClick"); }

    protected static void Hold(KeyCode key, int frames)
    {
        // The key stays held through all the frames; GetKey reads the copy Input.NextFrame takes,
        // so the release shows only in a later frame.
        Input.SetKey(key, true);
        Run(frames);
        Input.SetKey(key, false);
    }

    /// <summary>Starts a floor as the program does; extra objects join the scene before it starts.</summary>
    protected static void PlayFloor(int floor, Action extra = null)
    {
        // The extra objects join after BuildGame, so they can find what it made, and the two
        // frames let the floor load and run its first updates.
        Scenes.Register();
        Engine.AddScene("Game", () => { Scenes.BuildGame(); if (extra != null) extra(); });
        Score.StartGame(floor);
        Run(2);
    }

    protected static GameObject Jack { get { return GameObject.Find("Jack"); } }

    protected static Character Hero { get { return Jack.GetComponent<Character>(); } }

    protected static string Clip(GameObject go)
    {
        tk2dSpriteAnimationClip clip = go.transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>().CurrentClip;
        return clip == null ? null : clip.name;
    }

    /// <summary>Zombie1 alone on the floor, dx in front of the hero on his row; without a brain it only takes hits.</summary>
    protected static GameObject Zombie(float dx, bool brain = true)
    {
        UnityEngine.Object.DestroyImmediate(GameObject.Find("Zombie2"));
        UnityEngine.Object.DestroyImmediate(GameObject.Find("Zombie3"));
        GameObject z = GameObject.Find("Zombie1");
        // localScale.x gives the way the hero faces: a hero at x 2 facing left (-1) with dx 0.6
        // puts the zombie at x 1.4.
        z.transform.position = Jack.transform.position + new Vector3(dx * Jack.transform.localScale.x, 0, 0);
        z.GetComponent<StateMachineZombie>().enabled = brain;
        if (!brain)
        {
            Character c = z.GetComponent<Character>();
            c.CeaseMovement();
            c.setStand();
            c.fator_dano = 1;
        }
        return z;
    }

    protected static StateMachineZombie Brain(GameObject z) { return z.GetComponent<StateMachineZombie>(); }

    protected static string StateOf(GameObject z)
    {
        // Reads the state machine's private current state by reflection and gives its type's name.
        FieldInfo f = typeof(StateMachine).GetField("mCurrentState", BindingFlags.Instance | BindingFlags.NonPublic);
        return f.GetValue(Brain(z)).GetType().Name;
    }

    protected static void Enter(GameObject z, string state)
    {
        Brain(z).startStateName = state;
        Brain(z).StartStateMachine();
    }

    protected static void Punch(int frames = 10)
    {
        Hold(KeyCode.A, 1);
        Run(frames);
    }

    protected static GameObject Trigger(string tag, Vector3 at, Vector3 size)
    {
        GameObject go = Make(tag);
        go.tag = tag;
        go.transform.position = at;
        Scenes.Box(go, size, true);
        return go;
    }

    protected static tk2dSpriteAnimator Clips(GameObject go, params tk2dSpriteAnimationClip[] clips)
    {
        tk2dSpriteAnimator a = go.AddComponent<tk2dSpriteAnimator>();
        a.clips = clips;
        return a;
    }

    protected static tk2dSpriteAnimationClip Once(string name, int frames = 3, params string[] events)
    {
        // At 30 fps a clip moves one frame per 1/30 s Run frame; events fill frames from the
        // first, so more events than frames throws.
        tk2dSpriteAnimationClip c = new tk2dSpriteAnimationClip(name, frames, 30, tk2dSpriteAnimationClip.WrapMode.Once);
        for (int i = 0; i < events.Length; i++) c.frames[i].eventInfo = events[i];
        return c;
    }
}
