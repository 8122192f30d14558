/*
 * Tests for the level-select screen, built on GameTest. They cover the generator that makes one
 * LoadLevelButton per floor, the buttons that start a floor, the floor buttons that show saved
 * stars, lock cost, score, number and background, and the spring scroll that aims at the unlocked
 * floors. Button and FloorButton build the small hierarchy whose children the components look up
 * by name. Spring pairs a disabled SpringPosition with its adjuster. Each test stores progress
 * through SaveGame or Score before calling Run.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
    /// <summary>
    /// Creates a LoadLevelButton named name plus number and gives it a child "Extra" as
    /// extraButton. The second start test clicks that child rather than the button itself.
    /// </summary>
    static LoadLevelButton Button(int number, string name = "Button")
    {
        LoadLevelButton button = Add<LoadLevelButton>(name + number);
        button.levelNumber = number;
        button.extraButton = Make("Extra", button.transform);
        return button;
    }

    [Fact]
    public void Building_MakesOneButtonPerFloorTopFloorFirstAndRebuildsWhenTicked()
    {
        // The scroll view exists before the generator builds, and the built buttons are expected
        // to take it as their UIDragScrollView target.
        UIScrollView view = Add<UIScrollView>("View");
        GameObject prefab = new GameObject("LevelButton");
        // The prefab gets an Extra child and a UIDragScrollView, so each button made from it has
        // the parts the later asserts read.
        prefab.AddComponent<LoadLevelButton>().extraButton = Make("Extra", prefab.transform);
        prefab.AddComponent<UIDragScrollView>();
        Engine.MakePrefab(prefab);
        GameObject building = Make("Building");
        UIGrid grid = building.AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 165;
        GenerateBuilding generator = building.AddComponent<GenerateBuilding>();
        generator.selectLevelButtonPrefab = prefab;
        // The first Run logs a level count mismatch, so the test then calls Build directly.
        Run();
        Assert.Contains(Debug.messages, m => m.Contains("Level count does not match"));
        generator.Build();
        int n = Floor.GetFloorCount();
        Assert.Equal(n, building.transform.childCount);
        // Children are ordered top floor first. Child 0 is named "1.Floor_" plus the floor count
        // and holds level n, and the last child holds level 1. With a vertical grid and cellHeight
        // 165, child 1 sits at y -165.
        Transform top = building.transform.GetChild(0);
        Assert.Equal("1.Floor_" + n, top.name);
        Assert.Equal(n, top.GetComponent<LoadLevelButton>().levelNumber);
        Assert.Equal(1, building.transform.GetChild(n - 1).GetComponent<LoadLevelButton>().levelNumber);
        Assert.Same(view, top.GetComponent<UIDragScrollView>().scrollView);
        Assert.Equal(-165f, building.transform.GetChild(1).localPosition.y);
        // Setting BUILD causes a rebuild on the next Run, which clears the flag and still leaves
        // exactly n children.
        generator.BUILD = true;
        Run();
        Assert.False(generator.BUILD);
        Assert.Equal(n, building.transform.childCount);
    }

    [Fact]
    public void StartAFloor_TheTopButtonStartsFloorOneThroughTheIntroAndOthersThroughLoading()
    {
        int n = Floor.GetFloorCount();
        // Floor 5 is stored first, so the asserts show that clicking button n resets the floor to
        // 1 and opens intro2 rather than Loading.
        Score.SetFloor(5);
        Click(Button(n));
        Run();
        Assert.Equal(1, Score.GetFloor());
        Assert.Equal("intro2", Level);
        // Button n - 1 starts floor 2. It is clicked through its extra button's OnClick, and that
        // path goes through Loading with Game as the target screen.
        LoadLevelButton second = Button(n - 1);
        Run();
        second.extraButton.SendMessage("OnClick");
        Run();
        Assert.Equal(2, Score.GetFloor());
        Assert.Equal("Loading", Level);
        Assert.Equal(DPH_Screen.Game, Loading.screen);
    }

    [Fact]
    public void StartAFloor_ALockedButtonDoesNothing()
    {
        // Button 1 has no saved stars behind it. The click loads nothing, and the stored floor
        // stays 1.
        Click(Button(1));
        Run();
        Assert.Equal("", Level);
        Assert.Equal(1, Score.GetFloor());
    }

    static GameObject FloorButton(int number)
    {
        // Builds a floor button with the children its components find by name: Stars (a grid
        // filled by StarsLoader), Lock with a Cost label, FaseBtn/Background, Score, Number, and
        // BG with RandomFloorBG set to 3 available sprites.
        LoadLevelButton button = Button(number, "Floor");
        GameObject star = Engine.MakePrefab(new GameObject("Star"));
        GameObject stars = Make("Stars", button.transform);
        stars.AddComponent<UIGrid>();
        stars.AddComponent<StarsLoader>().starPrefab = star;
        GameObject lockIcon = Make("Lock", button.transform);
        lockIcon.AddComponent<LockedByStars>();
        Make("Cost", lockIcon.transform).AddComponent<UILabel>();
        Make("Background", Make("FaseBtn", button.transform).transform);
        Make("Score", button.transform).AddComponent<UILabel>().gameObject.AddComponent<ScoreLabel>();
        Make("Number", button.transform).AddComponent<UILabel>().gameObject.AddComponent<FloorNumberLabel>();
        GameObject background = Make("BG", button.transform);
        background.AddComponent<UISprite>();
        background.AddComponent<RandomFloorBG>().availableSprites = 3;
        return button.gameObject;
    }

    [Fact]
    public void FloorButtons_ShowStarsLockScoreNumberAndBackground()
    {
        int n = Floor.GetFloorCount();
        // Damage and kill stars and a score of 1234 are saved for slot n. This leaves button n
        // open and button 1 locked.
        SaveGame.SetStarsDamage(n);
        SaveGame.SetStarsKill(n);
        SaveGame.SetScore(n, 1234);
        Transform open = FloorButton(n).transform, closed = FloorButton(1).transform;
        UILabel total = Add<UILabel>("Total");
        total.gameObject.AddComponent<AmountStarsLabel>();
        Run(2);
        Assert.Equal(2, open.Find("Stars").childCount);
        // The open button loses its Lock child entirely. The closed one keeps it, shows a cost of
        // 79 and hides the FaseBtn background.
        Assert.Null(open.Find("Lock"));
        Assert.True(open.Find("FaseBtn/Background").gameObject.activeSelf);
        Assert.Equal("1234", open.Find("Score").GetComponent<UILabel>().text);
        Assert.Equal(n.ToString(), open.Find("Number").GetComponent<UILabel>().text);
        Assert.Equal("arqAndares0002", open.Find("BG").GetComponent<UISprite>().spriteName);
        Assert.Equal(0, closed.Find("Stars").childCount);
        Assert.Equal("79", closed.Find("Lock/Cost").GetComponent<UILabel>().text);
        Assert.False(closed.Find("FaseBtn/Background").gameObject.activeSelf);
        Assert.Equal("arqAndares0012", closed.Find("BG").GetComponent<UISprite>().spriteName);
        // The total label shows saved stars over three per floor, here 2 out of n times 3.
        Assert.Equal("2 / " + n * 3, total.text);
    }

    static SpringPosition Spring()
    {
        // The SpringPosition starts disabled, so the later assert that it is enabled shows the
        // adjuster switched it on.
        SpringPosition spring = Add<SpringPosition>("List");
        spring.enabled = false;
        Add<SpringPositionAdjuster>("Adjuster").sp = spring;
        return spring;
    }

    [Fact]
    public void Scrolling_AimsAtTheUnlockedFloorsAndEasesUntilThePlayerPresses()
    {
        SpringPosition spring = Spring();
        GameObject view = Make("View");
        UIScrollView scroll = view.AddComponent<UIScrollView>();
        scroll.verticalScrollBar = Add<UIScrollBar>("Bar");
        // With no saved stars, the spring targets one cell down at y -165. The scroll bar value
        // lands between 0.001 and 4 divided by the floor count.
        view.AddComponent<StartScrollAtNextLevel>();
        Run(10);
        Assert.Equal(new Vector3(0, -165, -800), spring.target);
        Assert.True(spring.enabled);
        float value = scroll.verticalScrollBar.scrollValue;
        Assert.InRange(value, 0.001f, 4f / Floor.GetFloorCount());
        // The value keeps rising over further Runs while the spring eases. Once MPressed is set it
        // stops changing.
        Run(5);
        Assert.True(scroll.verticalScrollBar.scrollValue > value);
        scroll.MPressed = true;
        Run();
        value = scroll.verticalScrollBar.scrollValue;
        Run(5);
        Assert.Equal(value, scroll.verticalScrollBar.scrollValue);
    }

    [Fact]
    public void Scrolling_WithEveryFloorUnlockedTheListAimsPastTheLast()
    {
        int n = Floor.GetFloorCount();
        // Every floor gets all three stars, so the target y becomes (n - 3) times -165. For
        // example, if n were 36 that gives 33 cells, y -5445.
        for (int level = 1; level <= n; level++)
        {
            SaveGame.SetStarsDamage(level);
            SaveGame.SetStarsKill(level);
            SaveGame.SetStarsTime(level);
        }
        SpringPosition spring = Spring();
        Run();
        Assert.Equal(new Vector3(0, (n - 3) * -165f, -800), spring.target);
    }
}
