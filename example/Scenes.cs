// The host's part of the example: Unity would load these scenes from its own files, which are not
// here, so this makes the objects the scripts look up, with their components and children.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Player parts sit on layer 8 and enemy parts on layer 9. Each fighter's hitLayer is a mask of
    /// the other side's layer, so the hero's mask is 1 &lt;&lt; 9 = 512.
    /// </summary>
    public const int PlayerLayer = 8, EnemyLayer = 9;
    static readonly string[] HeroClips = { "Punch1", "Punch2", "Punch3" };
    static readonly string[] ZombieClips = { "ZombiePunch", "ZombieBite", "Stun", "Apagando" };

    /// <summary>Gives the stand-in the "Game" and "Loading" scenes.</summary>
    public static void Register()
    {
        Engine.AddScene("Game", BuildGame);
        Engine.AddScene("Loading", BuildLoading);
    }

    /// <summary>
    /// The layer and tag are set when the object is made. When a parent is given, the local
    /// position is reset after parenting, so the child sits at the parent's origin.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, string tag = "Untagged", int layer = 0)
    {
        GameObject go = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null)
        {
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
        }
        return go;
    }

    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>The clips a fighter plays: one per state and per extra name, with each suffix. The
    /// extra clips are attacks carrying their "Punch" frame event on frame 2, but for Stun and Apagando.</summary>
    public static tk2dSpriteAnimator Animator(GameObject go, string[] extra, string[] suffixes)
    {
        tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
        var clips = new System.Collections.Generic.List<tk2dSpriteAnimationClip>();
        // For each suffix there is one clip per State name, then one per extra name. The hero's 2
        // suffixes give 2 × (12 + 3) = 30 clips; the zombie's 4 give 4 × (12 + 4) = 64.
        foreach (string suffix in suffixes)
        {
            foreach (string name in Enum.GetNames(typeof(State)))
            {
                // Only these four states loop; every other state clip plays once and stops.
                bool loops = name == "Stand" || name == "Walk" || name == "Cansado" || name == "Carregando";
                // Dead has a single frame; every other state clip has 6 frames at 12 per second,
                // which is half a second.
                clips.Add(new tk2dSpriteAnimationClip(name + suffix, name == "Dead" ? 1 : 6, 12, loops
                    ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once));
            }
            foreach (string name in extra)
            {
                tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip(name + suffix, 5, 15, tk2dSpriteAnimationClip.WrapMode.Once);
                // With 5 frames, index 2 is the third frame. Stun and Apagando are in the zombie's
                // extra list but carry no event.
                if (name != "Stun" && name != "Apagando") clip.frames[2].eventInfo = "Punch";
                clips.Add(clip);
            }
        }
        animator.clips = clips.ToArray();
        return animator;
    }

    public static ComboData Combo(string clip, Damage damage, int points)
    {
        return new ComboData { animation = clip, damage = damage, damagepoints = points };
    }

    static void Fighter(GameObject root, int hitLayer, string[] clips, string[] suffixes)
    {
        // The Rigidbody on the root makes every child collider belong to this body, so trigger
        // messages reach the root's scripts as well.
        root.AddComponent<Rigidbody>();
        Box(root, new Vector3(0.3f, 0.4f, 0.3f));
        GameObject sprite = Make("Sprite", root.transform);
        Animator(sprite, clips, suffixes);
        sprite.AddComponent<tk2dSprite>();
        // The hit area is the only part placed on the fighter's own layer, so it is the part the
        // other side's hitLayer mask selects.
        Box(Make("Hitarea", root.transform, "Untagged", hitLayer), new Vector3(0.3f, 0.4f, 0.2f));
    }

    public static GameObject Hero(Vector3 at, MenuItens items)
    {
        GameObject jack = Make("Jack", null, "Player");
        jack.transform.position = at;
        Fighter(jack, PlayerLayer, HeroClips, new[] { "", "_power" });
        // The foot box is a thin slab 0.15 below the hero's centre, tagged PlayerFootCollision.
        Box(Make("FootCollider", jack.transform, "PlayerFootCollision"), new Vector3(0.3f, 0.1f, 0.3f)).center = new Vector3(0, -0.15f, 0);
        HeroCharacter hero = jack.AddComponent<HeroCharacter>();
        hero.velocity = 2;
        hero.hitLayer = 1 << EnemyLayer;
        // A three-hit combo: two Normal hits worth 30 points each, then a Strong hit worth 40.
        hero.punchCombo = new[] { Combo("Punch1", Damage.Normal, 30), Combo("Punch2", Damage.Normal, 30), Combo("Punch3", Damage.Strong, 40) };
        hero.mItens = items;
        jack.AddComponent<GamepadCharacterController>();
        return jack;
    }

    public static GameObject Zombie(string name, Vector3 at)
    {
        GameObject z = Make(name, null, "Enemy");
        z.transform.position = at;
        z.AddComponent<AudioSource>();
        Fighter(z, EnemyLayer, ZombieClips, new[] { "", "_flamejante", "_eletrificado", "_apagado" });
        Box(Make("FootCollider", z.transform), new Vector3(0.3f, 0.1f, 0.3f)).center = new Vector3(0, -0.15f, 0);
        // The zombie's trigger box is 2.5 units wide. Because the root has a Rigidbody, a collider
        // from another body overlapping it sends the trigger messages to VisaoZumbiCallback and to
        // the zombie root.
        GameObject visao = Make("VisaoCollider", z.transform);
        Box(visao, new Vector3(2.5f, 1, 1), true);
        visao.AddComponent<VisaoZumbiCallback>();
        ZombieCharacter character = z.AddComponent<ZombieCharacter>();
        character.velocity = 0.3f;
        character.maxHP = 100;
        character.hitLayer = 1 << PlayerLayer;
        StateMachineZombie machine = z.AddComponent<StateMachineZombie>();
        machine.startStateName = "zombieIdleState";
        // The normal attack is one Normal punch worth 10 points; the grab is one Strong bite worth
        // 15.
        machine.punchComboAtaqueNormal = new[] { Combo("ZombiePunch", Damage.Normal, 10) };
        machine.punchComboAtaqueGrab = new[] { Combo("ZombieBite", Damage.Strong, 15) };
        return z;
    }

    static UISprite Widget(string name, Transform parent = null, bool active = true)
    {
        GameObject go = Make(name, parent);
        go.SetActive(active);
        return go.AddComponent<UISprite>();
    }

    static UISpriteAnimation SpriteAnimation(GameObject go, bool loop)
    {
        UISpriteAnimation a = go.AddComponent<UISpriteAnimation>();
        a.loop = loop;
        a.frameCount = 10;
        return a;
    }

    /// <summary>A block of the floor: one wall 4 units wide that LevelLoader measures.</summary>
    static GameObject Block(string name)
    {
        // The wall sits 2 units in and is 4 units wide, so it spans x 0 to 4 of its block.
        GameObject block = new GameObject(name);
        GameObject wall = Make("Parede", block.transform, "Wall");
        wall.transform.localPosition = new Vector3(2, 0, 5);
        wall.AddComponent<Renderer>().size = new Vector3(4, 2.4f, 1);
        return block;
    }

    static void Blocks()
    {
        // Each block name the current floor lists becomes a prefab under Prefabs/LevelBlocks/. The
        // floor is read while the scene builds, so playing another floor needs the scene to be
        // built again.
        foreach (string name in Floor.GetFloor(Score.GetFloor()))
            Resources.Add("Prefabs/LevelBlocks/" + name, Block(name));
        Resources.Add("Prefabs/LevelBlocks/FloorStart", Block("FloorStart"));
        GameObject end = Block("FloorEnd");
        GameObject stair = Make("StairDoor", end.transform);
        // The stair door sits near the end block's left edge (x 0.5) when the floor runs in
        // reverse, and near its right edge (x 3.5) otherwise.
        stair.transform.localPosition = new Vector3(Score.IsReverseDirection() ? 0.5f : 3.5f, -0.7f, -0.7f);
        Box(stair, new Vector3(0.4f, 1, 2), true);
        stair.AddComponent<StairDoor>();
        Resources.Add("Prefabs/LevelBlocks/FloorEnd", end);
    }

    public static void BuildGame()
    {
        // The value is +1 on a rightward floor and -1 in reverse. It mirrors the zombies' spawn
        // side and the way they face.
        float dir = Score.IsReverseDirection() ? -1 : 1;
        Blocks();
        Make("Controller").AddComponent<Gamepad>().useKeyBoard = true;
        foreach (string name in new[] { "setaLeft", "setaRight", "setaLeftVerm", "setaRightVerm" })
        {
            UISprite arrow = Widget(name);
            SpriteAnimation(arrow.gameObject, false);
            // Only the arrows whose names do not end in Verm animate at start.
            arrow.gameObject.AddComponent<Setinha>().animatesOnStart = name.EndsWith("Verm") == false;
        }

        GameObject loaderObject = Make("LevelLoader");
        Make("ResumeOnLoad").AddComponent<ResumeOnLoad>().levelLoader = loaderObject.AddComponent<LevelLoader>();

        GameObject menu = Make("MenuDeItens");
        MenuItens items = menu.AddComponent<MenuItens>();
        items.powertexture = Widget("PowerMeter", menu.transform);
        items.isolantetexture = Widget("IsolanteMeter", menu.transform);
        items.helppower = Widget("HelpPower", menu.transform);
        items.helpisolante = Widget("HelpIsolante", menu.transform);
        items.helppoweranim = SpriteAnimation(items.helppower.gameObject, false);
        items.helpisolanteanim = SpriteAnimation(items.helpisolante.gameObject, false);
        // Both item buttons start inactive.
        items.buttonPower = Widget("ItemPower", menu.transform, false).gameObject;
        items.buttonPower.AddComponent<clickitem>().mytype = itemtype.power;
        items.buttonIso = Widget("ItemIsolante", menu.transform, false).gameObject;
        items.buttonIso.AddComponent<clickitem>().mytype = itemtype.isolante;

        GameObject jack = Hero(new Vector3(2, -0.7f, 0), items);

        GameObject cam = Make("Main Camera", null, "MainCamera");
        cam.transform.position = new Vector3(2, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = 1.2f;
        cam.AddComponent<SidescrollerCamera>();

        GameObject horda = Make("HordaMaker");
        horda.transform.position = new Vector3(0, -0.7f, 0);
        Box(horda, new Vector3(2, 1, 2), true);
        Make("Corpo", horda.transform).AddComponent<Renderer>().size = new Vector3(2, 2, 1);
        Box(Make("TelaWalker", horda.transform), new Vector3(2, 2, 2));
        horda.AddComponent<HordaMaker>().velocidades = new[] { 0.3f, 0.35f, 0.4f };

        for (int i = 0; i < 3; i++)
        {
            // The zombies stand 4.6, 7.6 and 10.6 units from the hero's x of 2. On a rightward
            // floor that gives x = 6.6, 9.6 and 12.6, with y = -0.7, -0.6 and -0.9. In reverse, x
            // = -2.6, -5.6 and -8.6.
            GameObject z = Zombie("Zombie" + (i + 1), new Vector3(2 + dir * (4.6f + 3 * i), i == 1 ? -0.6f : -0.7f - 0.1f * i, 0));
            // Each zombie faces -dir, back toward the hero's start.
            z.GetComponent<ZombieCharacter>().looking = new Vector3(-dir, 0, 0);
        }

        SpriteAnimation(Make("HPBar"), true).gameObject.AddComponent<HPBar>();
        Widget("DamageFeedback").gameObject.AddComponent<DamageFeedbackController>();

        // The screen is built inactive. Program.Frame treats finding it as the end of the floor.
        GameObject victory = Make("VictoryScreen");
        Make("NextFloorButton", victory.transform).AddComponent<NextFloorButton>();
        victory.SetActive(false);
        Make("StarsController").AddComponent<StarsController>().victoryScreen = victory;
    }

    public static void BuildLoading()
    {
        // MakePrefab runs first, so Engine.Added skips the AdService added next and does not queue
        // it to wake. The object then lives only as Loading's ADS, to be copied.
        GameObject ad = Engine.MakePrefab(new GameObject("Ads"));
        ad.AddComponent<AdService>();
        Make("Loading").AddComponent<Loading>().ADS = ad;
    }
}
