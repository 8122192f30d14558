/*
 * Tests for camera, scenery and HUD behaviour: the side-scrolling camera and shake, the wall and
 * direction arrows, layered scenery, objects that depend on floor direction and build type, the HP
 * bar, floor indicators, stars, blinking and animations. Cam and Arrow read the main camera's
 * transform and the UISprite of an object found by name. Floor tests start from PlayFloor and
 * Zombie(9, false), while the others build just the components involved.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    static Transform Cam { get { return Camera.main.transform; } }

    static UISprite Arrow(string name) { return GameObject.Find(name).GetComponent<UISprite>(); }

    [Fact]
    public void CameraAndScenery_TheCameraFollowsTheHeroForwardOnlyAndShakes()
    {
        PlayFloor(1);
        Zombie(9, false);
        float x = Cam.position.x;
        // Holding right moves the camera forward by more than 0.3. Holding left then leaves its x
        // unchanged to three decimals.
        Hold(KeyCode.RightArrow, 30);
        Run(60);
        Assert.True(Cam.position.x > x + 0.3f);
        x = Cam.position.x;
        Hold(KeyCode.LeftArrow, 30);
        Assert.Equal(x, Cam.position.x, 3);
        Run();
        // Shake moves the camera off that x, and 20 more Runs bring it to rest.
        Cam.GetComponent<SidescrollerCamera>().Shake();
        Run();
        Assert.NotEqual(x, Cam.position.x);
        Run(20);
        Vector3 still = Cam.position;
        Run(5);
        Assert.Equal(still, Cam.position);
    }

    [Fact]
    public void CameraAndScenery_TheWallPushesTheCameraAndTheArrowsShow()
    {
        PlayFloor(1);
        Zombie(9, false);
        // The right arrow's animation gets 60 frames. The sprite is still off after 70 Runs and on
        // after 90 more.
        GameObject.Find("setaRight").GetComponent<UISpriteAnimation>().frameCount = 60;
        Run(70);
        Assert.False(Arrow("setaRight").enabled);
        Run(90);
        Assert.True(Arrow("setaRight").enabled);
        Transform horde = GameObject.Find("HordaMaker").transform;
        float x = Cam.position.x;
        // Placing HordaMaker 2.5 left of the camera pushes the camera forward, lights the red left
        // arrow and turns off the right one.
        horde.position = new Vector3(x - 2.5f, horde.position.y, 0);
        Run(5);
        Assert.True(Cam.position.x > x);
        Assert.True(Arrow("setaLeftVerm").enabled);
        Assert.False(Arrow("setaRight").enabled);
    }

    [Fact]
    public void CameraAndScenery_OnAReverseFloorTheArrowShowsWhileTheHeroLagsAndGoesWhenHeAdvances()
    {
        // On floor 2, moving the hero 0.5 to the right leaves the left arrow on. Walking left for
        // 60 steps turns it off.
        PlayFloor(2);
        Zombie(9, false);
        GameObject.Find("setaLeft").GetComponent<UISpriteAnimation>().frameCount = 60;
        Jack.transform.position += new Vector3(0.5f, 0, 0);
        Run(160);
        Assert.True(Arrow("setaLeft").enabled);
        Hold(KeyCode.LeftArrow, 60);
        Assert.False(Arrow("setaLeft").enabled);
    }

    [Fact]
    public void CameraAndScenery_LayersScrollAgainstTheCamera()
    {
        // A standalone camera tagged MainCamera serves as Camera.main for the layers.
        GameObject cam = Make("Cam");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject near = Make("Near");
        near.transform.position = new Vector3(0, 0, 1);
        near.AddComponent<Renderer>();
        tk2dSpriteAnimator plants = Clips(near, new tk2dSpriteAnimationClip("Plantas", 7, 1, tk2dSpriteAnimationClip.WrapMode.Loop));
        near.AddComponent<FirstPlane>().relative = 0.5f;
        GameObject back = Make("Back");
        Scenes.Box(back, new Vector3(2, 1, 1));
        Parallax parallax = back.AddComponent<Parallax>();
        parallax.minX = -1;
        parallax.maxX = 1;
        GameObject sky = Make("Sky");
        sky.transform.position = new Vector3(0, 3, 0);
        MoveAlongCamera along = sky.AddComponent<MoveAlongCamera>();
        along.followCamera = cam.transform;
        along.reduceFactor = 2;
        Run();
        cam.transform.position = new Vector3(1, 1, 0);
        Run();
        // With relative 0.5, the camera moving to x 1 puts the near layer at -0.5. With
        // reduceFactor 2, the sky moves 0.5 vertically from a camera y change of 1. The back layer
        // stays between minX and maxX.
        Assert.Equal(-0.5f, near.transform.position.x, 3);
        Assert.Equal(0.5f, System.Math.Abs(sky.transform.position.y - 3), 3);
        Assert.InRange(back.transform.localPosition.x, -1, 1);
        cam.transform.position = new Vector3(10, 1, 0);
        Run();
        // At camera x 10, the back layer clamps at minX -1 and the near layer lies past the right
        // viewport edge. FirstPlane's private currentFrame, read by reflection, matches the
        // Plantas animator frame.
        Assert.Equal(-1, back.transform.localPosition.x);
        Assert.True(near.transform.position.x > cam.GetComponent<Camera>().ViewportToWorldPoint(Vector3.one).x);
        Assert.Equal(typeof(FirstPlane).GetField("currentFrame", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(near.GetComponent<FirstPlane>()), plants.CurrentFrame);
    }

    [Fact]
    public void CameraAndScenery_ObjectsFitTheDirectionAndTheBuild()
    {
        Score.SetFloor(2);
        GameObject side = Make("Side");
        side.transform.position = new Vector3(3, 0, 0);
        side.AddComponent<AdjustSide>().adjustPosition = true;
        Add<ExistIfDirectionIs>("LeftToRight").direction = ExistIfDirectionIs.Directions.LeftToRight;
        Add<ExistIfDirectionIs>("RightToLeft").direction = ExistIfDirectionIs.Directions.RightToLeft;
        Add<ExistIfBuildIs>("Touch").bd = ExistIfBuildIs.BuildType.TouchScreen;
        Add<ExistIfBuildIs>("Keyboard").bd = ExistIfBuildIs.BuildType.Keyboard;
        Run();
        // On floor 2, AdjustSide moves x 3 to -3 and sets x scale to -1. Only the RightToLeft and
        // Keyboard objects remain.
        Assert.Equal(new Vector3(-3, 0, 0), side.transform.position);
        Assert.Equal(-1, side.transform.localScale.x);
        Assert.Null(GameObject.Find("LeftToRight"));
        Assert.NotNull(GameObject.Find("RightToLeft"));
        Assert.Null(GameObject.Find("Touch"));
        Assert.NotNull(GameObject.Find("Keyboard"));
    }

    [Fact]
    public void Hud_TheHpBarFollowsTheHerosLifeAndTheFloorIndicatorCountsDown()
    {
        PlayFloor(1);
        Zombie(9, false);
        UISpriteAnimation bar = GameObject.Find("HPBar").GetComponent<UISpriteAnimation>();
        // The bar prefix tracks hp: bc90 at the start, bc22 at 60 and bc0 at 0.
        Assert.Equal("batCardioCS5_bc90/", bar.namePrefix);
        Hero.hp = 60;
        Run();
        Assert.Equal("batCardioCS5_bc22/", bar.namePrefix);
        Hero.hp = 0;
        Run();
        Assert.Equal("batCardioCS5_bc0/", bar.namePrefix);
        int n = Floor.GetFloorCount();
        // The first indicator, added at floor n - 9, shows "2nd Floor". A next indicator added at
        // floor n shows Exit.
        Score.SetFloor(n - 9);
        tk2dTextMesh label = Add<tk2dTextMesh>("Indicator");
        label.gameObject.AddComponent<FloorIndicator>();
        Score.SetFloor(n - 1);
        tk2dTextMesh second = Add<tk2dTextMesh>("Next");
        second.gameObject.AddComponent<FloorIndicator>().next = true;
        Run();
        Assert.Equal("2nd Floor", label.text);
        Score.SetFloor(n);
        // label is destroyed before the last indicator is checked.
        Object.Destroy(label);
        tk2dTextMesh exit = Add<tk2dTextMesh>("Exit");
        exit.gameObject.AddComponent<FloorIndicator>().next = true;
        Run();
        Assert.Equal("Exit", exit.text);
    }

    [Fact]
    public void Hud_StarsPlayOneAfterAnotherWithTheirSounds()
    {
        SaveGame.SetStarsDamage(Floor.GetFloorCount());
        SaveGame.SetStarsTime(Floor.GetFloorCount());
        GameObject stars = Make("Stars");
        AudioSource audio = stars.AddComponent<AudioSource>();
        UISpriteAnimation anim = stars.AddComponent<UISpriteAnimation>();
        anim.loop = false;
        anim.frameCount = 10;
        // With damage and time stars saved, combo1 plays first and combo2 follows only after more
        // Runs. The one-shots are one_star then two_star.
        StarsContainer container = stars.AddComponent<StarsContainer>();
        container.one_star = new AudioClip();
        container.two_star = new AudioClip();
        Run(11);
        Assert.Equal("combo1/", anim.namePrefix);
        Run(5);
        Assert.Equal("combo1/", anim.namePrefix);
        Run(10);
        Assert.Equal("combo2/", anim.namePrefix);
        Run(20);
        Assert.Equal(new[] { container.one_star, container.two_star }, audio.oneShots);
    }

    [Fact]
    public void Hud_BlinkAndAnimationsPlay()
    {
        UISprite sprite = Add<UISprite>("Blinking");
        // blink toggles who.enabled: off after 16 Runs and on again after 15 more.
        sprite.gameObject.AddComponent<blink>().who = sprite;
        GameObject onEnable = Make("OnEnable");
        onEnable.SetActive(false);
        tk2dSpriteAnimator played = Clips(onEnable, Once("Pisca"));
        // PlayAnimationOnEnable starts Pisca as soon as the object is activated. With repeat set
        // and everyXSeconds 1, it is stopped after 16 Runs and playing again after 15 more.
        // RandomTimingSpriteAnimation is only checked to be playing.
        PlayAnimationOnEnable repeat = onEnable.AddComponent<PlayAnimationOnEnable>();
        repeat.repeat = true;
        repeat.everyXSeconds = 1;
        tk2dSpriteAnimator random = Clips(Make("Random"), new tk2dSpriteAnimationClip("Chamas", 8, 10, tk2dSpriteAnimationClip.WrapMode.Loop));
        random.gameObject.AddComponent<RandomTimingSpriteAnimation>();
        onEnable.SetActive(true);
        Assert.True(played.Playing);
        Run(16);
        Assert.False(sprite.enabled);
        Assert.False(played.Playing);
        Assert.True(random.Playing);
        Run(15);
        Assert.True(sprite.enabled);
        Assert.True(played.Playing);
    }
}
