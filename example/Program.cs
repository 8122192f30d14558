// Starts the floor given on the command line (default 1) and plays it from standard input:
// "KEYS FRAMES" holds the named keys (KeyCode names joined by '+', '-' for none) for that many
// frames; "click NAME" sends OnClick to the named object. One line of state follows each command.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// One frame is a thirtieth of a second, so a count of 30 holds the keys for one second of game
    /// time.
    /// </summary>
    const float Step = 1f / 30;
    /// <summary>
    /// Name of the last scene Frame has seen. It starts empty, so the first named scene that loads
    /// gets printed.
    /// </summary>
    static string scene = string.Empty;
    /// <summary>
    /// Set once the current scene's victory line has printed, so it prints once per scene even
    /// while the screen stays up.
    /// </summary>
    static bool starsShown;

    public static void Main(string[] args)
    {
        Scenes.Register();
        // A fixed seed, so that the same input plays the same run.
        UnityEngine.Random.InitState(8);
        // With no argument floor 1 is played; an argument that is not a number makes int.Parse
        // throw before any frame runs.
        Score.StartGame(args.Length > 0 ? int.Parse(args[0]) : 1);
        // One frame runs before input is read, so a scene change made by StartGame is printed
        // ahead of the first command.
        Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "click" && words.Length > 1)
            {
                GameObject target = GameObject.Find(words[1]);
                if (target == null) Console.WriteLine("no object named " + words[1]);
                else { target.SendMessage("OnClick"); Frame(); }
            }
            else
            {
                // Each name must match a KeyCode exactly; an unknown name makes Enum.Parse throw
                // and ends the run.
                KeyCode[] keys = words[0] == "-" ? new KeyCode[0]
                    : words[0].Split('+').Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k)).ToArray();
                foreach (KeyCode k in keys) Input.SetKey(k, true);
                // With no count the keys are held for one frame; "-" with a count only lets that
                // many frames pass.
                int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
                for (int i = 0; i < frames; i++) Frame();
                // Keys are released after the last frame, so the state line below is taken with
                // nothing held.
                foreach (KeyCode k in keys) Input.SetKey(k, false);
            }
            Console.WriteLine(State());
        }
    }

    static void Frame()
    {
        Engine.Step(Step);
        if (Application.loadedLevelName != scene)
        {
            scene = Application.loadedLevelName;
            starsShown = false;
            Console.WriteLine("scene: " + scene);
        }
        GameObject victory = GameObject.Find("VictoryScreen");
        if (victory != null && !starsShown)
        {
            starsShown = true;
            // Star slots count down from the top floor: with 36 floors, floor 1 reads slot 36 and
            // floor 36 reads slot 1.
            int slot = Floor.GetFloorCount() - Score.GetFloor() + 1;
            Console.WriteLine("floor " + Score.GetFloor() + " ended: " + SaveGame.GetStars(slot) + " stars saved");
        }
    }

    static string F(float f) { return f.ToString("0.00", CultureInfo.InvariantCulture); }

    static string Clip(GameObject go)
    {
        // Expects a child named Sprite that carries an animator, as Scenes.Fighter builds for
        // every fighter.
        tk2dSpriteAnimator a = go.transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>();
        return a.CurrentClip == null ? "-" : a.CurrentClip.name;
    }

    static string State()
    {
        string s = scene + " floor " + Score.GetFloor();
        GameObject jack = GameObject.Find("Jack");
        if (jack != null)
        {
            Character hero = jack.GetComponent<Character>();
            s += " | Jack x=" + F(jack.transform.position.x) + " y=" + F(jack.transform.position.y)
                + " hp=" + F(hero.getHP()) + " stamina=" + hero.getStamina() + " clip=" + Clip(jack);
        }
        foreach (GameObject z in GameObject.FindGameObjectsWithTag("Enemy"))
            s += " | " + z.name + " x=" + F(z.transform.position.x) + " hp=" + F(z.GetComponent<Character>().getHP()) + " clip=" + Clip(z);
        return s;
    }
}
