/*
 * Tests the game's world objects through xUnit facts built on GameTest helpers: fire, electric
 * wires, the fire alarm with sprinklers, the extinguisher, hordes, the initial horde, doors,
 * placeholders and barricades. A fact either loads a floor with PlayFloor or assembles bare
 * GameObjects with Make, Trigger, Clips and Scenes.Box. It then adds the component under test and
 * alternates Run calls with direct moves, hits and assertions. Components are added before the
 * first Run, and hits or moves come after it. Fogo and Barricade are shared builders that return a
 * ready component.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Builds a trigger named Fogo at the given point with a 0.5 by 1 by 2 box and a one-shot
    /// apagando clip, then adds Fire. The name matters: the alarm fact later expects
    /// GameObject.Find("Fogo") to return null.
    /// </summary>
    static Fire Fogo(Vector3 at)
    {
        GameObject fire = Trigger("Fogo", at, new Vector3(0.5f, 1, 2));
        Clips(fire, Once("apagando"));
        return fire.AddComponent<Fire>();
    }

    [Fact]
    public void FireAndElectricity_FireLightsAZombieWhoLightsOthersAndTheFogPutsItOut()
    {
        PlayFloor(1);
        GameObject z = Zombie(5);
        GameObject other = GameObject.Find("Zombie1");
        // The fire is centred on the zombie, so the zombie is inside the trigger from the first
        // step.
        Fogo(z.transform.position);
        Run(2);
        Assert.True(Brain(z).isOnFire());
        // A burning zombie is checked three ways: the brain flag, flame repelence on its
        // Character, and a clip name ending in _flamejante.
        Assert.Equal(Repelent.flame, z.GetComponent<Character>().getRepelence());
        Assert.EndsWith("_flamejante", Clip(z));
        // A second zombie is spawned one unit along x from the burning one, so the next check
        // tests fire passing from zombie to zombie.
        GameObject second = Scenes.Zombie("Zombie9", z.transform.position + new Vector3(1, 0, 0));
        Run(3);
        Assert.True(Brain(second).isOnFire());
        // The ExtinguisherFog trigger must clear the fire and leave the zombie apagado, with
        // repelence back to none.
        Trigger("ExtinguisherFog", z.transform.position, new Vector3(0.5f, 1, 2));
        Run();
        Assert.False(Brain(z).isOnFire());
        Assert.True(Brain(z).isApagado());
        Assert.Equal(Repelent.none, z.GetComponent<Character>().getRepelence());
        Assert.EndsWith("_apagado", Clip(z));
    }

    [Fact]
    public void FireAndElectricity_WiresElectrifyOnlyZombiesThatCanBe()
    {
        PlayFloor(1);
        GameObject z = Zombie(5);
        Trigger("FioEletrico", z.transform.position, new Vector3(0.5f, 1, 2));
        Run(2);
        // With ficaeletrocutado not yet set, standing in the wire leaves the zombie unelectrified.
        Assert.False(Brain(z).isElect());
        Brain(z).ficaeletrocutado = true;
        // After the flag is set, the zombie is lifted 3 units out of the wire for one Run and then
        // brought back, so it enters the trigger anew instead of staying inside it.
        z.transform.position += new Vector3(0, 3, 0);
        Run();
        z.transform.position -= new Vector3(0, 3, 0);
        Run(2);
        Assert.True(Brain(z).isElect());
        Assert.Equal(Repelent.eletricity, z.GetComponent<Character>().getRepelence());
        Assert.EndsWith("_eletrificado", Clip(z));
    }

    [Fact]
    public void FireAndElectricity_APunchedAlarmPutsOutEveryFireStartsSprinklersAndWorksOnce()
    {
        PlayFloor(1);
        GameObject z = Zombie(6);
        // One fire sits on the zombie and one far away at x = 30. Both losing their colliders
        // shows that the alarm reaches fires regardless of distance.
        Fire fire = Fogo(z.transform.position), far = Fogo(new Vector3(30, -0.7f, -0.7f));
        GameObject sprinkler = Make("Sprinkler");
        sprinkler.tag = "Sprinkler";
        // The Sprinkler tag and the looping esguichando clip are what the post-punch assertion
        // reads back as the running spray.
        tk2dSpriteAnimator spray = Clips(sprinkler, new tk2dSpriteAnimationClip("esguichando", 3, 30, tk2dSpriteAnimationClip.WrapMode.Loop));
        sprinkler.AddComponent<Sprinkler>();
        GameObject alarm = Make("Alarm");
        // The alarm sits on the enemy layer, half a unit in front of Jack, with a small box, so
        // Jack's punch can reach it.
        alarm.layer = Scenes.EnemyLayer;
        alarm.transform.position = Jack.transform.position + new Vector3(0.5f, 0, 0);
        Scenes.Box(alarm, new Vector3(0.2f, 0.4f, 2));
        AudioSource siren = alarm.AddComponent<AudioSource>();
        alarm.AddComponent<FireAlarm>();
        Run(2);
        Punch(4);
        Assert.True(siren.isPlaying);
        Assert.False(fire.collider.enabled || far.collider.enabled);
        Assert.Equal("esguichando", spray.CurrentClip.name);
        Assert.True(Brain(z).isApagado());
        Run(5);
        // After five more steps the Fogo objects no longer exist at all, not just with their
        // colliders disabled.
        Assert.Null(GameObject.Find("Fogo"));
        // The siren is stopped by hand, so a second punch that leaves it silent proves the alarm
        // works only once.
        siren.Stop();
        Run(10);
        Punch();
        Assert.False(siren.isPlaying);
    }

    [Fact]
    public void FireAndElectricity_TheExtinguisherPutsOutNearbyFiresAndEmptiesAfterFourSeconds()
    {
        // No floor is loaded here. The extinguisher stands at x = 10, and its Spray child starts
        // inactive until it is triggered.
        GameObject extinguisher = Make("Extintor");
        extinguisher.transform.position = new Vector3(10, 0, 0);
        AudioSource sound = extinguisher.AddComponent<AudioSource>();
        tk2dSpriteAnimator animator = Clips(extinguisher, Once("ligado"), Once("cabouse"));
        GameObject spray = Make("Spray", extinguisher.transform);
        spray.SetActive(false);
        fireExtinguisher ext = extinguisher.AddComponent<fireExtinguisher>();
        // near at x = 7 is 3 units away and is put out; far at x = 5 is 5 units away and keeps
        // burning. This bounds the reach between 3 and 5 units.
        Fire near = Fogo(new Vector3(7, 0, 0)), far = Fogo(new Vector3(5, 0, 0));
        Run();
        // Hit is called directly with a default ComboData rather than through a punch.
        ext.Hit(new ComboData());
        Assert.False(near.collider.enabled);
        Assert.True(far.collider.enabled);
        Assert.True(spray.activeSelf);
        Assert.Equal("ligado", animator.CurrentClip.name);
        // After 122 steps the extinguisher is spent: the spray is hidden, the cabouse clip plays
        // and the sound has stopped.
        Run(122);
        Assert.False(spray.activeSelf);
        Assert.Equal("cabouse", animator.CurrentClip.name);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void Hordes_TheHordeWalksStopsWhileThePlayerStandsInItAndTakesZombiesIn()
    {
        PlayFloor(1);
        GameObject z = Zombie(6);
        Transform horde = GameObject.Find("HordaMaker").transform;
        float x = horde.position.x;
        Run(30);
        // Over 30 steps the horde advances 0.3 along x, compared to one decimal place.
        Assert.Equal(x + 0.3f, horde.position.x, 1);
        // Jack is placed on the horde. Its x is sampled after a short settle and must stay the
        // same for ten more steps.
        Jack.transform.position = horde.position;
        Run(2);
        x = horde.position.x;
        Run(10);
        Assert.Equal(x, horde.position.x);
        // Two zombies reach the horde together. Only z enters at first, and next enters six steps
        // later, so zombies are taken in one after another.
        GameObject next = Scenes.Zombie("Zombie9", horde.position + new Vector3(0.5f, 0, 0));
        z.transform.position = horde.position + new Vector3(0.5f, 0, 0);
        Run(2);
        Assert.Equal("zombiHordaState", StateOf(z));
        Assert.NotEqual("zombiHordaState", StateOf(next));
        Run(6);
        Assert.Equal("zombiHordaState", StateOf(next));
        // While inside the horde, z's hp equals 100.
        Assert.Equal(100, z.GetComponent<Character>().getHP(), 0);
        Run(100);
        // After 100 more steps the zombie leaves the horde in zombieSuperChase.
        Assert.Equal("zombieSuperChase", StateOf(z));
    }

    [Fact]
    public void Hordes_AZombieDestroyedWhileQueuedLeavesTheQueueAndTheNextGetsIn()
    {
        PlayFloor(1);
        Transform horde = GameObject.Find("HordaMaker").transform;
        GameObject one = GameObject.Find("Zombie1"), two = GameObject.Find("Zombie2");
        // Zombie1 and Zombie2 arrive at the horde at the same moment. Destroying Zombie1 right
        // after must not stop Zombie3, which arrives later, from getting in.
        one.transform.position = two.transform.position = horde.position;
        Run();
        Object.DestroyImmediate(one);
        GameObject three = GameObject.Find("Zombie3");
        three.transform.position = horde.position;
        Run(30);
        Assert.Equal("zombiHordaState", StateOf(three));
    }

    [Fact]
    public void Hordes_EveryFiveSecondsStragglersAreBroughtBackOrDestroyedByFloor()
    {
        PlayFloor(21);
        Transform horde = GameObject.Find("HordaMaker").transform;
        // Two stragglers are placed far to the left, at x = -20 and -21, on floor 21. After 160
        // steps Zombie1 is destroyed, while Zombie2 ends within half a unit of the horde's x.
        GameObject.Find("Zombie1").transform.position = new Vector3(-20, -0.7f, 0);
        GameObject.Find("Zombie2").transform.position = new Vector3(-21, -0.7f, 0);
        Run(160);
        GameObject one = GameObject.Find("Zombie1"), two = GameObject.Find("Zombie2");
        Assert.Null(one);
        Assert.InRange(two.transform.position.x - horde.position.x, -0.5f, 0.5f);
    }

    [Fact]
    public void Hord_WalksInAndEndsTheGameWhenItTouchesThePlayer()
    {
        PlayFloor(1);
        GameObject hord = Make("Hord");
        Scenes.Box(hord, new Vector3(1, 2, 4), true);
        Make("Body", hord.transform).AddComponent<Renderer>();
        // The Hord gets a trigger box, a rendered Body child and velocity 3.
        hord.AddComponent<Hord>().velocity = 3;
        Run();
        // On the first step it stands more than a unit to the left of Jack, so it has to walk in.
        Assert.True(hord.transform.position.x < Jack.transform.position.x - 1);
        Run(30);
        // When the Hord touches Jack, the GameOver level is loaded.
        Assert.Equal("GameOver", Level);
    }

    [Fact]
    public void Hord_OnAReverseFloorItsEdgesAreTheMirroredOnesAndItStartsOffTheRight()
    {
        PlayFloor(2);
        GameObject hord = Make("Hord");
        // Child renderers sit at local x -1 and +1. GetMin and GetMax come out at the Hord's x
        // minus and plus 1.5.
        Make("Left", hord.transform).AddComponent<Renderer>().transform.localPosition = new Vector3(-1, 0, 0);
        Make("Right", hord.transform).AddComponent<Renderer>().transform.localPosition = new Vector3(1, 0, 0);
        Hord h = hord.AddComponent<Hord>();
        Run();
        Assert.Equal(hord.transform.position.x - 1.5f, h.GetMin(), 3);
        Assert.Equal(hord.transform.position.x + 1.5f, h.GetMax(), 3);
        // GetMin matches the right edge of the camera viewport, so on floor 2 the Hord starts just
        // off the right side.
        Assert.Equal(Camera.main.ViewportToWorldPoint(Vector3.one).x, h.GetMin(), 1);
    }

    [Fact]
    public void InitialHord_ClonesItsZombieForTheFloorOrHidesItAtZero()
    {
        InitialHord initial = Add<InitialHord>("Initial");
        // One count per floor. On the first floor, 3 yields two objects named Z(Clone).
        initial.numZombiesinitial = new[] { 3, 0 };
        GameObject zombie = Make("Z", initial.transform);
        Run();
        Assert.Equal(2, System.Array.FindAll(GameObject.FindObjectsOfType(typeof(Transform)), t => t.name == "Z(Clone)").Length);
        // After Score.SetFloor(2) the second entry, 0, applies, and the child is deactivated
        // instead of cloned.
        Score.SetFloor(2);
        Add<InitialHord>("Second").numZombiesinitial = new[] { 3, 0 };
        GameObject hidden = Make("Y", GameObject.Find("Second").transform);
        Run();
        Assert.False(hidden.activeSelf);
    }

    [Fact]
    public void DoorsAndSpawns_ADoorOpensOnceAndItsFrameEventsSpawnAZombieAndPlaySounds()
    {
        PlayFloor(1);
        Zombie(6, false);
        GameObject door = Make("Door");
        door.transform.position = Jack.transform.position + new Vector3(3, 0, 0);
        Scenes.Box(door, new Vector3(0.5f, 1, 2), true);
        AudioSource sound = door.AddComponent<AudioSource>();
        // The Abre clip carries the GlassSmash, HandlerOpen and SpawnZombie frame events. The door
        // answers them by playing its two clips and spawning from its prefab.
        tk2dSpriteAnimator animator = Clips(Make("Sprite", door.transform), Once("Abre", 4, "GlassSmash", "HandlerOpen", "SpawnZombie"));
        DoorZombie doorZombie = door.AddComponent<DoorZombie>();
        doorZombie.glassSmashAudio = new AudioClip();
        doorZombie.handlerOpenAudio = new AudioClip();
        doorZombie.prefab = Engine.MakePrefab(Scenes.Zombie("Spawned", Vector3.zero)).transform;
        doorZombie.placeholder = Make("Spot", door.transform).transform;
        Character spawned = null;
        // The ZombieSpawned handler captures the spawned Character for the checks below.
        doorZombie.ZombieSpawned += c => spawned = c;
        Run();
        // The door's placeholder spot is hidden on the first step.
        Assert.False(doorZombie.placeholder.gameObject.activeSelf);
        Jack.transform.position = door.transform.position;
        Run(5);
        Assert.NotNull(spawned);
        Assert.Equal("Spawned(Clone)", spawned.name);
        Assert.Equal(door.transform.position.x, spawned.transform.position.x, 1);
        // oneShots records both clips in event order: glass first, then handle.
        Assert.Equal(new[] { doorZombie.glassSmashAudio, doorZombie.handlerOpenAudio }, sound.oneShots);
        // Jack leaves and comes back, yet only one Spawned(Clone) exists, so the door opens once.
        Jack.transform.position += new Vector3(3, 0, 0);
        Run();
        Jack.transform.position = door.transform.position;
        Run(5);
        Assert.Single(GameObject.FindObjectsOfType(typeof(ZombieCharacter)), o => o.name == "Spawned(Clone)");
    }

    [Fact]
    public void DoorsAndSpawns_TheEntranceDoorSpawnsThroughItsLatePlaceholder()
    {
        GameObject spot = Make("Spot");
        spot.transform.position = new Vector3(4, 1, 0);
        Placeholder placeholder = spot.AddComponent<Placeholder>();
        placeholder.late = true;
        placeholder.prefab = Engine.MakePrefab(new GameObject("Hero")).transform;
        GameObject door = Make("Entrance");
        // The entrance's Abre clip plays by itself and raises SpawnPlayer on a later frame. The
        // late placeholder waits for that event.
        Clips(door, Once("Abre", 3, "", "", "SpawnPlayer")).playAutomatically = true;
        door.AddComponent<EntranceDoor>().placeholder = placeholder;
        Run();
        // After one step the spot is hidden and nothing has spawned yet.
        Assert.False(spot.activeSelf);
        Assert.Null(GameObject.Find("Hero(Clone)"));
        Run(2);
        Assert.Equal(new Vector3(4, 1, 0), GameObject.Find("Hero(Clone)").transform.position);
        // Unity's overloaded == reports the placeholder component destroyed once it has spawned
        // Hero(Clone) at the spot.
        Assert.True(placeholder == null);
    }

    [Fact]
    public void DoorsAndSpawns_PlaceholdersSpawnAtOnceOrHideANamedObjectAndBringItBack()
    {
        // A placeholder that is not late spawns its prefab on the first step.
        Make("Spot").AddComponent<Placeholder>().prefab = Engine.MakePrefab(new GameObject("Crate")).transform;
        GameObject ghost = Make("Ghost");
        ghost.transform.position = new Vector3(1, 2, 0);
        GameObject spot = Make("GhostSpot");
        spot.transform.position = new Vector3(5, 0.5f, 0);
        Placeholder late = spot.AddComponent<Placeholder>();
        late.late = true;
        // This late placeholder is named Ghost. On start the existing Ghost object is parked at y
        // = -100, and Spawn then moves it to the spot at (5, 0.5, 0).
        late.name = "Ghost";
        Run();
        Assert.NotNull(GameObject.Find("Crate(Clone)"));
        Assert.Equal(-100, ghost.transform.position.y);
        late.Spawn();
        Assert.Equal(new Vector3(5, 0.5f, 0), ghost.transform.position);
    }

    /// <summary>
    /// Puts three tremble clips and Explode on a Sprite child and sets numTrembles to 3 with a Next
    /// prefab. It adds one solid collider to disable and one open collider, starting off, to
    /// enable. toggle chooses disabling colliders over destroying the barricade.
    /// </summary>
    static Barricade Barricade(bool toggle)
    {
        GameObject b = Make("Barricade");
        b.AddComponent<AudioSource>().clip = new AudioClip();
        Clips(Make("Sprite", b.transform), Once("Tremble"), Once("Tremble2"), Once("Tremble3"), Once("Explode"));
        Barricade barricade = b.AddComponent<Barricade>();
        barricade.numTrembles = 3;
        barricade.nextBarricadePrefab = Engine.MakePrefab(new GameObject("Next")).transform;
        barricade.disableColliderInsteadOfDestroy = toggle;
        barricade.todisable = new Collider[] { Scenes.Box(Make("Solid", b.transform), Vector3.one) };
        barricade.toenable = new Collider[] { Scenes.Box(Make("Open", b.transform), Vector3.one) };
        barricade.toenable[0].enabled = false;
        return barricade;
    }

    [Fact]
    public void Barricades_HitsTrembleTheLastExplodesAndTheNextAppears()
    {
        Barricade barricade = Barricade(false);
        tk2dSpriteAnimator animator = barricade.transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>();
        Run();
        barricade.Hit(new ComboData());
        Assert.Equal("Tremble", animator.CurrentClip.name);
        barricade.Hit(new ComboData());
        Assert.Equal("Tremble2", animator.CurrentClip.name);
        // With numTrembles 3, the first two hits play Tremble and Tremble2 and the third explodes,
        // so Tremble3 never plays.
        barricade.Hit(new ComboData());
        Assert.Equal("Explode", animator.CurrentClip.name);
        Assert.NotNull(GameObject.Find("Next(Clone)"));
        // A fourth hit after the explosion adds no second Next, and the Barricade object is gone.
        barricade.Hit(new ComboData());
        Run(5);
        Assert.Null(GameObject.Find("Barricade"));
        Assert.Single(GameObject.FindObjectsOfType(typeof(Transform)), t => t.name == "Next(Clone)");
    }

    [Fact]
    public void Barricades_CanOnlyToggleTheirCollidersAndStay()
    {
        Barricade barricade = Barricade(true);
        Run();
        // In toggle mode, three hits leave the Barricade in place. Its Sprite child is removed,
        // and the solid and open colliders swap enabled states.
        for (int i = 0; i < 3; i++) barricade.Hit(new ComboData());
        Run(5);
        Assert.NotNull(GameObject.Find("Barricade"));
        Assert.Null(barricade.transform.Find("Sprite"));
        Assert.False(barricade.todisable[0].enabled);
        Assert.True(barricade.toenable[0].enabled);
    }
}
