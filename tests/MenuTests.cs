/*
 * Tests for the menu flow: splash, intro movie, touch to start, both cut scene components, play
 * and sound buttons, navigation and tutorial buttons, the Loading screen, fades and progress
 * clearing. Each test builds only the components it needs with Make or Add and sets their public
 * fields. It then drives them with Run, Click or Hold and checks the scene name in Level,
 * Loading.screen and the flags kept by SaveGame and Score. A scene change either loads a named
 * level directly or goes through Loading, which stores the target DPH_Screen and opens it after a
 * wait.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Splash_KeepsTheScreenAwakeAndLoadsIntroWhenItsAnimationStops()
    {
        // The timeout starts at the system setting, so the assert shows animVelvenia switching it
        // to never sleep on the first Run.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        GameObject splash = Make("Splash");
        UISpriteAnimation anim = splash.AddComponent<UISpriteAnimation>();
        anim.loop = false;
        anim.frameCount = 3;
        splash.AddComponent<animVelvenia>();
        Run();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal("", Level);
        // The animation has loop off and 3 frames. intro is loaded only after Run(3), once the
        // animation has stopped.
        Run(3);
        Assert.Equal("intro", Level);
    }

    [Fact]
    public void IntroVideo_PlaysTheMovieThenLoadsTouchToStart()
    {
        // lastMovie is cleared so the assert proves this playvideo asked for video.mp4.
        // TouchToStart is loaded in the same Run.
        Handheld.lastMovie = null;
        Add<playvideo>("Video");
        Run();
        Assert.Equal("video.mp4", Handheld.lastMovie);
        Assert.Equal("TouchToStart", Level);
    }

    [Fact]
    public void TouchToStart_LoadsItsNextLevelWhileTheMouseIsHeld()
    {
        Add<TouchToStart>("Touch").nextLevel = "MainMenu";
        // Two Runs without input leave the level empty. nextLevel loads only once mouse button 0
        // is held.
        Run(2);
        Assert.Equal("", Level);
        Hold(KeyCode.Mouse0, 1);
        Assert.Equal("MainMenu", Level);
    }

    /// <summary>
    /// Builds a CutScene with the UITexture and AudioSource it uses. It also sets whether the scene
    /// may send the player to the tutorial, whether it uses basic loading, its next screen and its
    /// texture entries.
    /// </summary>
    static CutScene Cut(bool tutorial, bool basic, DPH_Screen next, params CutSceneTextureData[] cenas)
    {
        GameObject go = Make("Cut");
        go.AddComponent<UITexture>();
        go.AddComponent<AudioSource>();
        CutScene cut = go.AddComponent<CutScene>();
        cut.cenas = cenas;
        cut.trytogototutorial = tutorial;
        cut.usesbasicloading = basic;
        cut.nextscene = next;
        return cut;
    }

    [Fact]
    public void CutScenes_ShowEachTextureForItsTimeThenGoToTheTutorialTheFirstTime()
    {
        Texture a = new Texture(), b = new Texture();
        AudioClip song = new AudioClip { length = 2 };
        // The first entry lasts temposCena 1 and has no audio. The second has no time of its own
        // but a clip of length 2, which plays on the scene's AudioSource once texture b is shown.
        CutScene cut = Cut(true, false, DPH_Screen.Game,
            new CutSceneTextureData { cena = a, temposCena = 1 }, new CutSceneTextureData { cena = b, cenaAudio = song });
        UITexture texture = cut.GetComponent<UITexture>();
        Run();
        Assert.Same(a, texture.mainTexture);
        Run(35);
        Assert.Same(b, texture.mainTexture);
        Assert.Same(song, cut.audio.clip);
        Assert.True(cut.audio.isPlaying);
        // The tutorial has never been seen and trytogototutorial is true. So once the level
        // changes, after 50 and then 12 more Runs, it is Tutorial rather than the next screen.
        Run(50);
        Assert.Equal("", Level);
        Run(12);
        Assert.Equal("Tutorial", Level);
    }

    [Fact]
    public void CutScenes_OnceTheTutorialWasSeenAClickGoesThroughBasicLoadingAndCreditsCannotBeCut()
    {
        // Once the tutorial is marked as seen, a click ends the scene early. usesbasicloading
        // routes it through firstLoading with Creditos stored, and the can-cut-credits flag is
        // cleared.
        SaveGame.SetEverSawTutorial();
        Score.SetCanCutCredits(true);
        CutScene cut = Cut(true, true, DPH_Screen.Creditos, new CutSceneTextureData { cena = new Texture(), temposCena = 5 });
        Run();
        Click(cut);
        Run();
        Assert.Equal("firstLoading", Level);
        Assert.Equal(DPH_Screen.Creditos, Loading.screen);
        Assert.False(Score.GetCanCutCredits());
    }

    [Fact]
    public void CutScene2_ShowsItsTexturesForTheirTimesThenLoadsNextLevel()
    {
        GameObject go = Make("Cut");
        UITexture texture = go.AddComponent<UITexture>();
        // cutScene takes two parallel arrays, cenas and temposCenas, and a nextLevel name instead
        // of a DPH_Screen.
        cutScene cut = go.AddComponent<cutScene>();
        Texture a = new Texture(), b = new Texture();
        cut.cenas = new[] { a, b };
        cut.temposCenas = new[] { 1f, 1f };
        cut.nextLevel = "MainMenu";
        Run();
        Assert.Same(a, texture.mainTexture);
        Run(35);
        Assert.Same(b, texture.mainTexture);
        Run(35);
        Assert.Equal("MainMenu", Level);
    }

    [Fact]
    public void Play_FirstPressShowsTheIntroLaterOnesTheLevelSelect()
    {
        // The first click sets the ever-played flag and opens intro2. A new button clicked
        // afterwards sees the flag and opens LevelSelect.
        Click(Add<PlayButton>("Play"));
        Run();
        Assert.Equal("intro2", Level);
        Assert.True(SaveGame.GetEverPlayed());
        Click(Add<PlayButton>("Play"));
        Run();
        Assert.Equal("LevelSelect", Level);
    }

    [Fact]
    public void Sound_MutesAndUnmutesAndSwapsTheSprites()
    {
        GameObject go = Make("Som");
        UIImageButton button = go.AddComponent<UIImageButton>();
        go.AddComponent<SomOnOffBtn>().mybtn = button;
        // After one Run, each OnClick toggles AudioListener.volume between 0 and 1, swaps the
        // normal and pressed sprite names, and leaves the button enabled.
        Run();
        go.SendMessage("OnClick");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("bt_som0003", button.normalSprite);
        Assert.Equal("bt_som0004", button.pressedSprite);
        go.SendMessage("OnClick");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("bt_som0001", button.normalSprite);
        Assert.True(button.enabled);
    }

    [Fact]
    public void Navigation_ButtonsLoadByNameGoThroughLoadingAndClosePanels()
    {
        // ChangeSceneButton loads its scene by name, and ChangeDPHSceneButton goes through Loading
        // with its screen stored. ClosePanelButton deactivates its panel right on the click, with
        // no Run needed.
        ChangeSceneButton byName = Add<ChangeSceneButton>("ByName");
        byName.sceneName = "Creditos";
        Click(byName);
        Run();
        Assert.Equal("Creditos", Level);
        ChangeDPHSceneButton dph = Add<ChangeDPHSceneButton>("Dph");
        dph.screen = DPH_Screen.MainMenu;
        Click(dph);
        Run();
        Assert.Equal("Loading", Level);
        Assert.Equal(DPH_Screen.MainMenu, Loading.screen);
        GameObject panel = Make("Panel");
        ClosePanelButton close = Add<ClosePanelButton>("Close");
        close.panelToClose = panel;
        Click(close);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void Tutorial_ButtonsExistOnlyOnceSeenAndOpenTheirScreens()
    {
        // Before the tutorial is seen, gotohowtoplay and fechartutorial both remove their objects
        // within two Runs. After playfromtutorial sets the flag, new instances stay and open
        // Tutorial and MainMenu.
        Add<gotohowtoplay>("HowTo");
        Add<fechartutorial>("Close");
        Run(2);
        Assert.Null(GameObject.Find("HowTo"));
        Assert.Null(GameObject.Find("Close"));
        Click(Add<playfromtutorial>("PlayTutorial"));
        Run();
        Assert.True(SaveGame.GetEverSawTutorial());
        Assert.Equal("Loading", Level);
        Assert.Equal(DPH_Screen.Game, Loading.screen);
        gotohowtoplay howTo = Add<gotohowtoplay>("HowTo");
        Run();
        Click(howTo);
        Run();
        Assert.Equal("Tutorial", Level);
        fechartutorial close = Add<fechartutorial>("Close");
        Run();
        Click(close);
        Run();
        Assert.Equal("MainMenu", Level);
    }

    [Fact]
    public void Tutorial_BackShowsPageOneAgain()
    {
        GameObject next = Make("Next"), page1 = Make("Page1"), web = Make("Web"), mobile = Make("Mobile"), play = Make("PlayT");
        // next and page1 start inactive so the click visibly turns them on. web, mobile, play and
        // the back button itself are turned off.
        next.SetActive(false);
        page1.SetActive(false);
        voltarturorial back = Add<voltarturorial>("Back");
        back.avancar = next;
        back.tut1 = page1;
        back.tut2_web = web;
        back.tut2_mobile = mobile;
        back.play = play;
        Click(back);
        Assert.True(next.activeSelf && page1.activeSelf);
        Assert.False(web.activeSelf || mobile.activeSelf || play.activeSelf || back.gameObject.activeSelf);
    }

    [Fact]
    public void Loading_ShowsTheAdWaitsASecondThenOpensItsScreen()
    {
        // Scenes.Register sets up the scenes the loader opens. The ad counter is read first so the
        // assert counts only the request made by this load.
        Scenes.Register();
        int ads = AdService.requests;
        Loading.LoadScreen(DPH_Screen.LevelSelect);
        Run(2);
        Assert.Equal("Loading", Level);
        Assert.Equal(ads + 1, AdService.requests);
        // The level is still Loading after 29 Runs and is LevelSelect after 4 more, which brackets
        // the wait.
        Run(27);
        Assert.Equal("Loading", Level);
        Run(4);
        Assert.Equal("LevelSelect", Level);
    }

    [Fact]
    public void Loading_FirstLoadingWaitsTwoSecondsAndEachScreenOpensByName()
    {
        Scenes.Register();
        // firstLoading uses the same builder as Loading. The basic loading stays there past 50
        // Runs, reaches Game by 65 and keeps the stored floor 3.
        Engine.AddScene("firstLoading", Scenes.BuildLoading);
        Score.SetFloor(3);
        Loading.LoadScreenBasicLoading(DPH_Screen.Game);
        Run(50);
        Assert.Equal("firstLoading", Level);
        Run(15);
        Assert.Equal("Game", Level);
        Assert.Equal(3, Score.GetFloor());
        // For other screens, LoadNext opens the scene whose name equals the enum value's ToString.
        foreach (DPH_Screen screen in new[] { DPH_Screen.MainMenu, DPH_Screen.Creditos })
        {
            Loading.screen = screen;
            Add<Loading>("Loader").LoadNext();
            Run();
            Assert.Equal(screen.ToString(), Level);
        }
    }

    [Fact]
    public void Fades_MakeTheFadeObjectAndLoadUnlessALoadIsRunning()
    {
        GameObject fade = new GameObject("FadeOut");
        fade.AddComponent<GUITexture>();
        fade.AddComponent<FadeScript>();
        // The fade object is registered under Fade/FadeOut for FadeManager to load. The
        // FadeToLevel issued while the additive fade runs has no effect, so only one FadeScript
        // exists and Hud is the level.
        Resources.Add("Fade/FadeOut", fade);
        FadeManager.FadeToLevelAditive("Hud");
        FadeManager.FadeToLevel("MainMenu");
        Run(10);
        Assert.Equal("Hud", Level);
        Assert.Single(GameObject.FindObjectsOfType(typeof(FadeScript)));
        // Mid-fade, the texture alpha lies between 0.3 and 0.9. A FadeToLevel issued after the
        // first fade loads MainMenu on the next Run.
        Assert.InRange(GameObject.Find("FadeOut(Clone)").GetComponent<GUITexture>().color.a, 0.3f, 0.9f);
        FadeManager.FadeToLevel("MainMenu");
        Run();
        Assert.Equal("MainMenu", Level);
    }

    [Fact]
    public void ClearProgress_DeletesEveryPrefOnlyWhenTicked()
    {
        // score3 is written directly, and stars are saved for floors 1 and 2, which leaves 29
        // unlocked. Without CLEAR, a Run changes nothing.
        PlayerPrefs.SetInt("score3", 5);
        for (int floor = 1; floor <= 2; floor++)
        {
            SaveGame.SetStarsDamage(floor);
            SaveGame.SetStarsTime(floor);
            SaveGame.SetStarsKill(floor);
        }
        ClearPlayerPrefs clear = Add<ClearPlayerPrefs>("Clear");
        Run();
        Assert.Equal(5, PlayerPrefs.GetInt("score3"));
        Assert.False(SaveGame.isLocked(29));
        // Setting CLEAR deletes the prefs on the next Run. The total returns to 0, 29 is locked
        // again, and the flag resets itself.
        clear.CLEAR = true;
        Run();
        Assert.Equal(0, PlayerPrefs.GetInt("score3", 0));
        Assert.Equal(0, SaveGame.TotalStars);
        Assert.True(SaveGame.isLocked(29));
        Assert.False(clear.CLEAR);
    }
}
