/*
 * Drives the hero through whole floors, frame by frame: floor layout, walking by keys, touch
 * buttons, mouse and stick, punch combos and misses, charging, stamina, damage and death, and the
 * power and isolante items. Most tests build a floor with PlayFloor, place one brainless zombie
 * with Zombie, and check hit points, clip names, positions or the loaded level.
 */
using UnityEngine;
using Xunit;

public class HeroTests : GameTest
{
    [Fact]
    public void FloorLayout_LaysTheBlocksEdgeToEdgeAndResumesTime()
    {
        // Time is stopped first, to show that starting a floor sets timeScale back to 1.
        Time.timeScale = 0;
        PlayFloor(1);
        Transform blocks = GameObject.Find("Blocks").transform;
        // The floor's blocks plus a FloorStart and a FloorEnd piece, 4 units apart: a floor of 5
        // blocks gives 7 children at x 0, 4, ... 24.
        int count = Floor.GetFloor(1).Length + 2;
        Assert.Equal(count, blocks.childCount);
        Assert.Equal("FloorStart(Clone)", blocks.GetChild(0).name);
        Assert.Equal("FloorEnd(Clone)", blocks.GetChild(count - 1).name);
        for (int i = 0; i < count; i++) Assert.Equal(4f * i, blocks.GetChild(i).position.x, 3);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FloorLayout_EvenFloorsAreLaidMirroredEndingAtTheStart()
    {
        PlayFloor(2);
        Transform blocks = GameObject.Find("Blocks").transform;
        int count = blocks.childCount;
        Assert.Equal("FloorEnd(Clone)", blocks.GetChild(0).name);
        // Mirrored, the end piece lies farthest left: with 7 children it sits at x -24 and
        // FloorStart at 0.
        Assert.Equal(-4f * (count - 1), blocks.GetChild(0).position.x, 3);
        Assert.Equal("FloorStart(Clone)", blocks.GetChild(count - 1).name);
        Assert.Equal(0, blocks.GetChild(count - 1).position.x, 3);
    }

    [Fact]
    public void MovingTheHero_KeysWalkHimAtHisVelocityTurnHimAndSetHisDepth()
    {
        PlayFloor(1);
        Vector3 start = Jack.transform.position;
        Hold(KeyCode.RightArrow, 16);
        Assert.Equal("Walk", Clip(Jack));
        // 16 frames of 1/30 s is about half a second of walking, which should cover between 0.9
        // and 1.1 units.
        Assert.InRange(Jack.transform.position.x - start.x, 0.9f, 1.1f);
        Hold(KeyCode.LeftArrow, 2);
        Assert.Equal(-1, Jack.transform.localScale.x);
        Hold(KeyCode.UpArrow, 5);
        Run(2);
        Assert.True(Jack.transform.position.y > start.y);
        Assert.Equal(Jack.transform.position.y, Jack.transform.position.z);
        Assert.Equal("Stand", Clip(Jack));
    }

    [Fact]
    public void MovingTheHero_TouchButtonsMouseClicksAndTheStickFeedTheGamepad()
    {
        PlayFloor(1);
        Zombie(5, false);
        // With the keyboard off, only the touch buttons, the mouse and the stick reach the
        // gamepad.
        GameObject.Find("Controller").GetComponent<Gamepad>().useKeyBoard = false;
        GamePadButton charge = Add<GamePadButton>("ChargeButton");
        charge.buttonType = Gamepad.Button.BackPunch;
        charge.SendMessage("OnPress", true);
        Run(2);
        Assert.Equal("Carregando", Clip(Jack));
        charge.SendMessage("OnPress", false);
        Run(2);
        GamePadButton button = Add<GamePadButton>("PunchButton");
        button.buttonType = Gamepad.Button.Punch;
        button.SendMessage("OnPress", true);
        Run(2);
        Assert.Equal("Punch1", Clip(Jack));
        // Two frames after the press the button reads as held but no longer as down, and twelve
        // frames after its release it no longer reads as up.
        Assert.False(Gamepad.GetButtonDown(Gamepad.Button.Punch));
        Assert.True(Gamepad.GetButton(Gamepad.Button.Punch));
        button.SendMessage("OnPress", false);
        Run(12);
        Assert.Equal("Stand", Clip(Jack));
        Assert.False(Gamepad.GetButtonUp(Gamepad.Button.Punch));
        MouseTouch mouse = Add<MouseTouch>("Mouse");
        Run();
        Click(mouse);
        Run(2);
        Assert.Equal("Punch1", Clip(Jack));
        Run(12);
        GameObject stickBase = Make("StickBase"), stick = Make("Stick");
        stickBase.AddComponent<UISprite>();
        stick.AddComponent<UISprite>();
        AnalogStick analog = Add<AnalogStick>("Analog");
        analog.stick = stick;
        GameObject.Find("Controller").AddComponent<AnalogStickToGamepadConnector>();
        Run();
        float x = Jack.transform.position.x;
        // The stick reads UICamera.lastHit when pressed or dragged: a point at x -3 gives an axis
        // of -1, at 0.6 gives 0.6 and at 0.05 gives 0.
        UICamera.lastHit = new RaycastHit { point = new Vector3(-3, 0, 0) };
        analog.SendMessage("OnPress", true);
        Run(10);
        Assert.True(Jack.transform.position.x < x - 0.3f);
        Assert.Equal(-1, Jack.transform.localScale.x);
        Assert.Equal(-1, analog.NormalizedAxisValue.x, 3);
        analog.SendMessage("OnPress", false);
        UICamera.lastHit = new RaycastHit { point = new Vector3(0.6f, 0, 0) };
        analog.SendMessage("OnPress", true);
        Run(10);
        x = Jack.transform.position.x;
        Run(10);
        Assert.Equal(0.6f, analog.NormalizedAxisValue.x, 3);
        Assert.True(Jack.transform.position.x > x + 0.1f);
        Assert.Equal(1, Jack.transform.localScale.x);
        UICamera.lastHit = new RaycastHit { point = new Vector3(0.05f, 0, 0) };
        analog.SendMessage("OnDrag", Vector2.zero);
        Run();
        Assert.Equal(0, analog.NormalizedAxisValue.x, 3);
    }

    [Fact]
    public void MovingTheHero_AGamepadMadeOnDemandAnswersInTheSameFrame()
    {
        PlayFloor(1);
        Object.DestroyImmediate(GameObject.Find("Controller"));
        System.IO.TextWriter stderr = System.Console.Error;
        System.IO.StringWriter errors = new System.IO.StringWriter();
        System.Console.SetError(errors);
        Run();
        System.Console.SetError(stderr);
        Assert.DoesNotContain("KeyNotFoundException", errors.ToString());
        Assert.NotNull(GameObject.Find("Controller"));
    }

    [Fact]
    public void Punching_AHitHurtsTheZombieAdvancesTheComboAndMovesThePunchEffect()
    {
        PlayFloor(1);
        // The zombie stands 0.6 ahead, in reach, and takes damage at factor 1.
        GameObject z = Zombie(0.6f, false);
        GameObject fx = Make("PunchFX");
        fx.AddComponent<ParticleSystem>();
        fx.AddComponent<PunchFX>();
        Run();
        Punch();
        // The first combo punch takes 30 of the zombie's 100 points; the second takes 30 more,
        // leaving 40.
        Assert.Equal(70, z.GetComponent<Character>().getHP());
        Assert.Equal("DamageNormal", Clip(z));
        Assert.Equal(1, Hero.getHitCount());
        Assert.True(fx.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(z.transform.position.x, fx.transform.position.x, 2);
        Punch();
        Assert.Equal("Punch2", Hero.punchCombo[1].animation);
        Assert.Equal(40, z.GetComponent<Character>().getHP());
        Assert.Equal(2, Hero.getHitCount());
    }

    [Fact]
    public void Punching_AMissOrTheComboTimeRunningOutStartsTheComboAgain()
    {
        PlayFloor(1);
        GameObject z = Zombie(0.6f, false);
        Punch();
        Assert.Equal(1, Hero.getHitCount());
        // 25 frames, about 0.83 s, is long enough for the combo count to fall back to 0.
        Run(25);
        Assert.Equal(0, Hero.getHitCount());
        Punch();
        // Moved 3 units farther, the zombie is out of reach, so this punch misses and the count
        // resets; its hit points stay at 40 from the two earlier hits.
        z.transform.position += new Vector3(3, 0, 0);
        Punch();
        Assert.Equal(0, Hero.getHitCount());
        Assert.Equal(40, z.GetComponent<Character>().getHP());
    }

    [Fact]
    public void ChargingAndPushing_ChargeWhileHeldAndFrameEventsPushAndMove()
    {
        PlayFloor(1);
        GameObject z = Zombie(0.6f, false);
        Hold(KeyCode.S, 3);
        Assert.Equal("Carregando", Clip(Jack));
        Assert.True(Hero.isCarregando());
        Run(2);
        Assert.Equal("Stand", Clip(Jack));
        Punch(40);
        // The punch after charging took 60 of the zombie's 100 points in one hit.
        Assert.Equal(40, z.GetComponent<Character>().getHP());
        tk2dSpriteAnimator animator = Jack.transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>();
        // The clip list keeps its first clip and gains a three-frame Empurrao clip whose second
        // frame raises Move and third Empurra; at 30 fps with 1/30 s frames, Run(4) plays it
        // through.
        animator.clips = new[] { animator.clips[0], Once("Empurrao", 3, "", "Move", "Empurra") };
        Hero.punchCombo = new[] { new ComboData { animation = "Empurrao", move = new Vector3(0.2f, 0, 0), moveEnemy = new Vector3(0.5f, 0, 0) } };
        float jackX = Jack.transform.position.x, zombieX = z.transform.position.x;
        Input.SetKey(KeyCode.RightArrow, true);
        Hold(KeyCode.A, 1);
        Input.SetKey(KeyCode.RightArrow, false);
        Run(4);
        // The Move event moves the hero by the combo's move, 0.2, and Empurra the zombie by
        // moveEnemy, 0.5; this combo entry sets no damage points, so hit points stay 40.
        Assert.Equal(jackX + 0.2f, Jack.transform.position.x, 3);
        Assert.Equal(zombieX + 0.5f, z.transform.position.x, 3);
        Assert.Equal(40, z.GetComponent<Character>().getHP());
    }

    [Fact]
    public void Stamina_PunchesSpendItAndAnEmptyPoolTiresUntilItRecovers()
    {
        PlayFloor(1);
        Zombie(5, false);
        Hero.recoverdestaminaporsegundo = 0;
        Punch();
        // With no recovery, each punch costs 10 of 100 stamina; the zombie at 5 units is out of
        // reach, so punches miss, and nine more bring it to 0.
        Assert.Equal(90, Hero.getStamina());
        for (int i = 0; i < 8; i++) Punch();
        Input.SetKey(KeyCode.LeftArrow, true);
        Punch();
        Input.SetKey(KeyCode.LeftArrow, false);
        Assert.Equal(0, Hero.getStamina());
        Assert.True(Hero.isCansado());
        Assert.Equal("Cansado", Clip(Jack));
        float x = Jack.transform.position.x;
        Punch();
        Hold(KeyCode.RightArrow, 3);
        Assert.Equal("Cansado", Clip(Jack));
        // Tired, the hero neither punches nor walks: the clip stays Cansado and x doesn't change.
        Assert.Equal(x, Jack.transform.position.x);
        Hold(KeyCode.Space, 1);
        // One press of Space brings back 5 stamina but leaves him tired.
        Assert.Equal(5, Hero.getStamina());
        Assert.True(Hero.isCansado());
        Hero.recoverdestaminaporsegundo = 25;
        Run(31);
        // 31 frames at 25 per second is about a second, bringing 5 up to 30, at which he is no
        // longer tired.
        Assert.Equal(30, Hero.getStamina());
        Assert.False(Hero.isCansado());
    }

    [Fact]
    public void TakingDamage_LowersHpByTheFactorPlaysItsStateAndDiesAtHalfAPoint()
    {
        PlayFloor(1);
        GameObject z = Zombie(3, false);
        Character c = z.GetComponent<Character>();
        bool died = false;
        c.Died += _ => died = true;
        c.fator_dano = 0.5f;
        c.Hit(new ComboData { damage = Damage.Strong, damagepoints = 20, moveEnemy = new Vector3(0.1f, 0, 0) });
        Run();
        // Damage is points times fator_dano: 20 × 0.5 takes 10, leaving 90.
        Assert.Equal(90, c.getHP());
        Assert.Equal("DamageStrong", Clip(z));
        c.hp = 5.9f;
        c.Hit(new ComboData { damage = Damage.Normal, damagepoints = 10 });
        // 10 × 0.5 takes 5 from 5.9, leaving 0.9, still alive; then 1 × 0.5 leaves 0.4, under half
        // a point, and he dies.
        Assert.False(c.IsDead());
        c.Hit(new ComboData { damage = Damage.Normal, damagepoints = 1 });
        Run();
        Assert.True(c.IsDead());
        Assert.Equal("Dead", Clip(z));
        Assert.False(z.transform.Find("Hitarea").collider.enabled);
        Run(4);
        Assert.True(died);
    }

    [Fact]
    public void TakingDamage_PowerInvincibilityResistanceAndEnvironmentalDamage()
    {
        PlayFloor(1);
        Character c = Zombie(3, false).GetComponent<Character>();
        c.tempo_invencivel_dano_fogo_eletrico = 1;
        c.Hit(new ComboData { damage = Damage.Repelent1, damagepoints = 10, isEnvironmentalDamage = true });
        c.Hit(new ComboData { damage = Damage.Normal, damagepoints = 10 });
        // The environmental hit takes 10 and starts one second of invincibility, so the normal hit
        // right after takes nothing; 32 frames, about 1.07 s, outlast it.
        Assert.Equal(90, c.getHP());
        Assert.True(c.isInvencible());
        Run(32);
        Assert.False(c.isInvencible());
        c.setRepelentResist(Repelent.eletricity);
        c.Hit(new ComboData { damage = Damage.Repelent2, damagepoints = 10 });
        // Electricity resistance stops a Repelent2 hit, and power stops a normal one.
        Assert.Equal(90, c.getHP());
        c.setPower(1);
        c.Hit(new ComboData { damage = Damage.Normal, damagepoints = 10 });
        Assert.Equal(90, c.getHP());
    }

    [Fact]
    public void TakingDamage_PunchingARepellentZombieHurtsThePuncherUnlessResistedOrPowered()
    {
        PlayFloor(1);
        Character z = Zombie(0.6f, false).GetComponent<Character>();
        z.setRepelent(Repelent.flame);
        z.repelentDamageCombodata = new ComboData { damage = Damage.Repelent1, damagepoints = 25 };
        Punch(4);
        // Punching the flame zombie takes its 25 repellent points from the hero, leaving 275, and
        // the zombie takes nothing.
        Assert.Equal(275, Hero.getHP());
        Assert.Equal("DamageRepelent1", Clip(Jack));
        Assert.Equal(100, z.getHP());
        Run(15);
        Hero.setRepelentResist(Repelent.flame);
        Punch();
        Assert.Equal(70, z.getHP());
        Hero.cancelRepelentResist();
        Hero.setPower(5);
        Punch();
        // With flame resistance the punch lands for 30; with power and no resistance it lands for
        // 40, and the hero loses nothing more.
        Assert.Equal(30, z.getHP());
        Assert.Equal(275, Hero.getHP());
    }

    [Fact]
    public void TakingDamage_TheHerosHitsFlashAndHisDeathEndsTheGame()
    {
        PlayFloor(1);
        Zombie(5, false);
        UISprite feedback = GameObject.Find("DamageFeedback").GetComponent<UISprite>();
        Assert.True(feedback.alpha <= 0);
        Hero.Hit(new ComboData { damage = Damage.Normal, damagepoints = 10 });
        Run();
        // The damage feedback flashes to full and has faded to about half after 45 frames, 1.5 s.
        Assert.True(feedback.alpha > 0.9f);
        Run(45);
        Assert.InRange(feedback.alpha, 0.4f, 0.6f);
        Hero.hp = 5;
        Hero.Hit(new ComboData { damage = Damage.Normal, damagepoints = 10 });
        Run(5);
        // A hero at 5 points dies from a 10-point hit, and the game goes to the GameOver scene
        // within five frames.
        Assert.Equal("GameOver", Level);
    }

    [Fact]
    public void Items_PunchesFillThePowerMeterAndItsButtonGivesPower()
    {
        PlayFloor(1);
        GameObject z = Zombie(0.6f, false);
        MenuItens items = GameObject.Find("MenuDeItens").GetComponent<MenuItens>();
        // Two hits fill the power meter; after one it shows power_4.
        items.numeroHitsParaPower = 2;
        GameObject button = items.buttonPower;
        Punch();
        Assert.False(button.activeSelf);
        Assert.Equal("power_4", items.powertexture.spriteName);
        Punch();
        Assert.True(button.activeSelf);
        Assert.True(items.helppower.enabled);
        Assert.True(items.helppoweranim.isPlaying);
        Run();
        Click(button.GetComponent<clickitem>());
        Run();
        Assert.True(Hero.isPower());
        Assert.Equal(100, Hero.getStamina());
        Assert.Equal("Stand_power", Clip(Jack));
        Assert.False(button.activeSelf);
        Vector3 camera = Camera.main.transform.position;
        int vibrations = Handheld.vibrations;
        Punch(4);
        // A power punch vibrates the device once and moves the camera; its clip is Punch3_power,
        // the third step after the two earlier hits.
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        Assert.NotEqual(camera, Camera.main.transform.position);
        Assert.Equal("Punch3_power", Clip(Jack));
        // 300 frames, 10 s, outlast the power, and the hero stands on his normal clip again.
        Run(300);
        Assert.False(Hero.isPower());
        Assert.Equal("Stand", Clip(Jack));
    }

    [Fact]
    public void Items_CancellingPowerEndsItAndItsTimerAndPowerWalksOnItsOwnClip()
    {
        PlayFloor(1);
        Zombie(9, false);
        Hero.setPower(1);
        Hero.cancelaPower();
        Assert.False(Hero.isPower());
        Hero.setPower(3);
        // Cancelling the first power also ends its timer: the second power still lasts through 40
        // frames of walking, about 1.3 s, on the Walk_power clip.
        Hold(KeyCode.RightArrow, 40);
        Assert.True(Hero.isPower());
        Assert.Equal("Walk_power", Clip(Jack));
        Assert.True(Jack.transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>().CurrentFrame > 0);
    }

    [Fact]
    public void Items_AboveFloor15TheIsolanteMeterFillsAndKey2ResistsElectricityForAWhile()
    {
        PlayFloor(17);
        Zombie(0.6f, false);
        MenuItens items = GameObject.Find("MenuDeItens").GetComponent<MenuItens>();
        // On floor 17, above 15, one hit fills the isolante meter; key 2 spends it on electricity
        // resistance that is gone within 300 frames.
        items.numeroHitsParaIsolante = 1;
        Punch();
        Assert.True(items.buttonIso.activeSelf);
        Run();
        Hold(KeyCode.Alpha2, 1);
        Assert.Equal(Repelent.eletricity, Hero.getRepelenceResist());
        Assert.False(items.buttonIso.activeSelf);
        Run(300);
        Assert.Equal(Repelent.none, Hero.getRepelenceResist());
    }
}
