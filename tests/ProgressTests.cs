/*
 * Tests for a running floor and saved progress: the pause button, the stair door that ends a floor
 * and awards stars, the next, restart and play-again buttons, SaveGame persistence with its cached
 * star total and locks, and the AccelerometerController processor chain. Floor tests start from
 * PlayFloor, call Zombie(9, false), and move Jack onto the StairDoor with ReachTheStairs. They
 * then read StarsController and the DamageStar, TimeStar and KillStar prefs. Star slots run
 * opposite to the floor number: floor 1 saves under the floor count, and floor 36 saves under slot
 * 1.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    /// <summary>
    /// Builds a PauseButton with an inactive pause screen, one HUD object to hide, an AnalogStick
    /// with a stick sprite, and the end-of-game flag.
    /// </summary>
    static PauseButton Pause(bool endOfGame, GameObject hud)
    {
        GameObject stickBase = Make("StickBase"), stick = Make("Stick");
        stickBase.AddComponent<UISprite>();
        stick.AddComponent<UISprite>();
        AnalogStick analog = Add<AnalogStick>("Analog");
        analog.stick = stick;
        GameObject button = Make("Pause");
        button.AddComponent<UIPlaySound>();
        PauseButton pause = button.AddComponent<PauseButton>();
        pause.telaPause = Make("PauseScreen");
        pause.telaPause.SetActive(false);
        pause.objetosHUD = new[] { hud };
        pause.anl = analog;
        pause.is_fimgame = endOfGame;
        return pause;
    }

    [Fact]
    public void Pause_StopsTimeShowsThePauseScreenAndResumes()
    {
        GameObject hud = Make("HUD");
        PauseButton pause = Pause(false, hud);
        Run();
        // A click sets timeScale to 0, shows the pause screen, hides the HUD and disables the
        // button's UIPlaySound.
        Click(pause);
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.GetIsPaused());
        Assert.True(pause.telaPause.activeSelf);
        Assert.False(hud.activeSelf);
        Assert.False(pause.GetComponent<UIPlaySound>().enabled);
        // lastHit gives the stick a press point before OnPress. While paused, its
        // NormalizedAxisValue still stays zero.
        UICamera.lastHit = new RaycastHit { point = new Vector3(3, 0, 0) };
        pause.anl.SendMessage("OnPress", true);
        Run(2);
        Assert.Equal(Vector2.zero, pause.anl.NormalizedAxisValue);
        // A second click on the pause button leaves the screen open. ResumeGameButton restores
        // timeScale 1, hides the screen and shows the HUD again.
        Click(pause);
        Assert.True(pause.telaPause.activeSelf);
        Click(Add<ResumeGameButton>("Resume"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.GetIsPaused());
        Assert.False(pause.telaPause.activeSelf);
        Assert.True(hud.activeSelf);
        // timeScale is forced back to 0 so the assert shows UnpauseButton alone restoring it.
        Time.timeScale = 0;
        Click(Add<UnpauseButton>("Unpause"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Pause_TheEndOfGameInstanceFreezesTheZombies()
    {
        PlayFloor(1);
        GameObject hud = Make("HUD");
        // With is_fimgame set, pausing happens on the first Run without a click. It hides the HUD
        // and stops every Enemy: brain and Character disabled, velocity zero.
        Pause(true, hud);
        Run();
        Assert.False(hud.activeSelf);
        foreach (GameObject z in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Assert.False(Brain(z).enabled);
            Assert.False(z.GetComponent<Character>().enabled);
            Assert.Equal(Vector3.zero, z.rigidbody.velocity);
        }
    }

    static void ReachTheStairs()
    {
        // Moves Jack onto the first StairDoor found, or to the origin when none exists, then runs
        // two steps for the door to react.
        Jack.transform.position = GameObject.FindObjectOfType(typeof(StairDoor)) is StairDoor door ? door.transform.position : Vector3.zero;
        Run(2);
    }

    [Fact]
    public void FloorEndAndStars_TheStairDoorStopsTheClockSavesTheStarsAndShowsVictory()
    {
        PlayFloor(1);
        Zombie(9, false);
        // Floor 1 stores its stars in the slot equal to the floor count.
        int slot = Floor.GetFloorCount();
        ReachTheStairs();
        Assert.True(GameObject.Find("VictoryScreen").activeSelf);
        Assert.Null(GameObject.Find("setaRight"));
        // Reaching the door removes the right arrow, shows VictoryScreen and makes the hero
        // invincible. No hit taken and a quick finish earn the damage and time stars, while the
        // kill star stays 0.
        Assert.True(Hero.isInvencible());
        Assert.Equal(1, PlayerPrefs.GetInt("DamageStar" + slot));
        Assert.Equal(1, PlayerPrefs.GetInt("TimeStar" + slot));
        Assert.Equal(0, PlayerPrefs.GetInt("KillStar" + slot));
        StarsController stars = GameObject.Find("StarsController").GetComponent<StarsController>();
        // LevelTime is compared before and after five more Runs to show the clock stopped.
        float time = stars.LevelTime;
        Run(5);
        Assert.Equal(time, stars.LevelTime);
    }

    [Fact]
    public void FloorEndAndStars_KillsCountThroughDiedDoorSpawnsIncludedAndHitsOrTimeCostTheirStars()
    {
        DoorZombie door = null;
        // The setup callback adds a DoorZombie whose Abre clip fires SpawnZombie three times,
        // spawning from the prefab at the door's Spot child.
        PlayFloor(1, () =>
        {
            GameObject d = Make("Door");
            Clips(Make("Sprite", d.transform), Once("Abre", 3, "SpawnZombie", "SpawnZombie", "SpawnZombie"));
            d.AddComponent<AudioSource>();
            door = d.AddComponent<DoorZombie>();
            door.prefab = Engine.MakePrefab(Scenes.Zombie("Spawned", Vector3.zero)).transform;
            door.placeholder = Make("Spot", d.transform).transform;
            d.transform.position = new Vector3(20, -0.7f, 0);
        });
        door.transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>().Play();
        Run(4);
        // One 1-point hit costs the damage star. The long invincibility then stops later hits from
        // counting.
        Hero.Hit(new ComboData { damage = Damage.Normal, damagepoints = 1 });
        Hero.setInvencivel(999);
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Enemy");
        // The six enemies include the three spawned by the door. Each is hit for 1000, and all six
        // end up counted as killed.
        Assert.Equal(6, zombies.Length);
        foreach (GameObject z in zombies) z.GetComponent<Character>().Hit(new ComboData { damage = Damage.Normal, damagepoints = 1000 });
        // After 1210 Runs the time star is not earned, while the kill star is.
        Run(1210);
        ReachTheStairs();
        StarsController stars = GameObject.Find("StarsController").GetComponent<StarsController>();
        Assert.Equal(6, stars.EnemiesKilled);
        Assert.Equal(1, stars.DamageNum);
        int slot = Floor.GetFloorCount();
        Assert.Equal(1, PlayerPrefs.GetInt("KillStar" + slot));
        Assert.Equal(0, PlayerPrefs.GetInt("DamageStar" + slot));
        Assert.Equal(0, PlayerPrefs.GetInt("TimeStar" + slot));
    }

    [Fact]
    public void FloorEndAndStars_TheLastFloorHasItsTargetsAndSavesItsStarsInTheFirstSlot()
    {
        PlayFloor(36);
        Zombie(9, false);
        StarsController stars = GameObject.Find("StarsController").GetComponent<StarsController>();
        // The last floor's StarsController holds a kill target of 20 and a time target of 180.
        Assert.Equal(20, stars.TargetKills);
        Assert.Equal(180, stars.TargetTime);
        ReachTheStairs();
        Assert.True(GameObject.Find("VictoryScreen").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TimeStar1"));
    }

    [Fact]
    public void NextAgainGameOver_TheNextFloorButtonOpensTheNextFloorThroughLoading()
    {
        PlayFloor(1);
        Zombie(9, false);
        ReachTheStairs();
        // The victory screen's NextFloorButton raises the stored floor to 2 and goes through
        // Loading, reaching Game with Jack present after 35 Runs.
        Click(GameObject.Find("NextFloorButton").GetComponent<NextFloorButton>());
        Run();
        Assert.Equal("Loading", Level);
        Assert.Equal(2, Score.GetFloor());
        Run(35);
        Assert.Equal("Game", Level);
        Assert.NotNull(Jack);
    }

    [Fact]
    public void NextAgainGameOver_TheNextFloorButtonHidesWhenLockedAndEndsAfterTheLast()
    {
        // With floor 4 stored, the NextFloorButton destroys its own object when activated. Unity's
        // overloaded null check on locked shows this.
        Score.SetFloor(4);
        GameObject locked = Make("Next");
        locked.SetActive(false);
        locked.AddComponent<NextFloorButton>();
        locked.SetActive(true);
        Run();
        Assert.True(locked == null);
        // On the last floor the button stays, and clicking it loads ending.
        Score.SetFloor(Floor.GetFloorCount());
        NextFloorButton last = Add<NextFloorButton>("Last");
        Run();
        Click(last);
        Run();
        Assert.Equal("ending", Level);
    }

    [Fact]
    public void NextAgainGameOver_RestartAndPlayAgainReplayTheFloor()
    {
        // RestartButton and PlayAgainButton both reload Game and keep the stored floor 4.
        Score.SetFloor(4);
        Click(Add<RestartButton>("Restart"));
        Run();
        Assert.Equal("Game", Level);
        Assert.Equal(4, Score.GetFloor());
        Application.LoadLevel("GameOver");
        Run();
        Click(Add<PlayAgainButton>("Again"));
        Run();
        Assert.Equal("Game", Level);
        Assert.Equal(4, Score.GetFloor());
    }

    [Fact]
    public void Saving_StarsScoresFlagsAndLocksSurviveARestart()
    {
        // Values are written, Engine.Reset follows, and they must then read back from prefs.
        SaveGame.SetStarsTime(Floor.GetFloorCount());
        SaveGame.SetScore(Floor.GetFloorCount(), 500);
        SaveGame.SetEverPlayed();
#pragma warning disable CS0618
        SaveGame.UnlockLevel(2);
#pragma warning restore CS0618
        Engine.Reset();
        Assert.Equal(1, SaveGame.GetStars(Floor.GetFloorCount()));
        Assert.Equal(500, SaveGame.GetScore(Floor.GetFloorCount()));
        Assert.True(SaveGame.GetEverPlayed());
        Assert.Equal(0, PlayerPrefs.GetInt("lockLevel" + (Floor.GetFloorCount() - 1), 1));
    }

    [Fact]
    public void Saving_TheTotalIsCachedUntilAStarChangesAndLocksFollowIt()
    {
        // With no stars, the floor at count minus 3 is open and count minus 4 is locked.
        Assert.Equal(0, SaveGame.TotalStars);
        Assert.True(SaveGame.isLocked(Floor.GetFloorCount() - 4));
        Assert.False(SaveGame.isLocked(Floor.GetFloorCount() - 3));
        // Writing KillStar1 straight to PlayerPrefs leaves the cached total at 0. SetStarsDamage
        // refreshes it, and the total of 2 then counts both stars and unlocks count minus 4.
        PlayerPrefs.SetInt("KillStar1", 1);
        Assert.Equal(0, SaveGame.TotalStars);
        SaveGame.SetStarsDamage(2);
        Assert.Equal(2, SaveGame.TotalStars);
        Assert.False(SaveGame.isLocked(Floor.GetFloorCount() - 4));
    }

    /// <summary>
    /// Records each acceleration it receives in the static list and calls
    /// AccelerometerController.Block when block is set. Both statics live across tests, so each
    /// test resets them first.
    /// </summary>
    class Recorder : AccelerometerProcessor
    {
        public static readonly List<Vector3> seen = new List<Vector3>();
        public static bool block;

        public override bool ProcessAcceleration(GameObject callback, Vector3 currentAccel, AccelerationEvent[] accelEvents)
        {
            seen.Add(currentAccel);
            if (block) AccelerometerController.Block();
            return true;
        }
    }

    [Fact]
    public void Accelerometer_HandsEachReadingToItsProcessorsInOrder()
    {
        Recorder.seen.Clear();
        Recorder.block = false;
        // ExampleAccelerometerBehaviour logs each reading it gets. Recorder and
        // ExampleAccelerometerProcessor are added to the controller in that order.
        Add<ExampleAccelerometerBehaviour>("Accel");
        Run();
        AccelerometerController.AddAccelerometerProcessor(typeof(Recorder), null);
        AccelerometerController.AddAccelerometerProcessor(typeof(ExampleAccelerometerProcessor), null);
        // A Horizontal axis of 0.5 becomes the reading (0.5, 0, 0). Under LandscapeLeft, an
        // acceleration of (1, 2, 3) is logged as (-2, 1, 3).
        Input.SetAxis("Horizontal", 0.5f);
        Run();
        Assert.Contains("Acceleration: (0.5, 0.0, 0.0)", Debug.messages);
        Assert.Equal(new Vector3(0.5f, 0, 0), Recorder.seen[Recorder.seen.Count - 1]);
        Input.acceleration = new Vector3(1, 2, 3);
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Run();
        Assert.Contains("Acceleration: (-2.0, 1.0, 3.0)", Debug.messages);
    }

    [Fact]
    public void Accelerometer_BlockIgnoreAndRemoveStopTheReadings()
    {
        Recorder.seen.Clear();
        // With block on, Recorder sees one reading per Run and the behaviour logs nothing.
        Recorder.block = true;
        AccelerometerController.AddAccelerometerProcessor(typeof(Recorder), null);
        Add<ExampleAccelerometerBehaviour>("Accel");
        Run(2);
        Assert.Equal(2, Recorder.seen.Count);
        Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Acceleration"));
        // IgnoreAccelUntilNextFrame and a zero timeScale each add no reading. Once Recorder is
        // removed, the behaviour logs again and Recorder sees nothing more.
        AccelerometerController.IgnoreAccelUntilNextFrame();
        Run();
        Time.timeScale = 0;
        Run();
        Time.timeScale = 1;
        Assert.Equal(2, Recorder.seen.Count);
        AccelerometerController.RemoveAccelerometerProcessor(typeof(Recorder));
        Run();
        Assert.Equal(2, Recorder.seen.Count);
        Assert.Contains(Debug.messages, m => m.StartsWith("Acceleration"));
    }
}
