/*
 * Builds in code the object trees that Engine loads as scenes, with the values the game's scripts
 * expect. Register ties scene indices to builder methods. Each builder creates GameObjects,
 * attaches components and fills the public fields that link them. Shared helpers make the windows,
 * HUD, piece prefab and sound buttons used by both game variants. Button entries are bare objects
 * named "[Type.Method]" with no component, so Commands.Show lists them. Objects made inactive stay
 * hidden until game code activates them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects each Unity scene would hold, with their Inspector values. A button is an object
/// named after the method its tap calls, in brackets: the `click` command takes that name.
/// </summary>
public static class Scenes
{
    /// <summary>Scene 0 is the menu; scene 1 the game, with GameClassical or with GameBoard.</summary>
    public static void Register(bool gameBoard)
    {
        Engine.RegisterScene(0, MenuScene);
        // The cast gives the conditional operator a type, since two method groups alone have none.
        Engine.RegisterScene(1, gameBoard ? (System.Action)BoardScene : GameScene);
    }

    public static void MenuScene()
    {
        // A null parent makes a root object, which Show starts its tree from.
        MenuScript menu = Add<MenuScript>("MenuScript", null);
        // The menu, option and high-score groups start inactive, so none of their buttons appear
        // until MenuScript activates a group.
        menu.groupMenu = Make("GroupMenu", menu.transform, false);
        Buttons(menu.groupMenu.transform, "MenuScript.btnStart_Click", "MenuScript.btnContinue_Click",
            "MenuScript.btnEasy_Click", "MenuScript.btnNormal_Click", "MenuScript.btnHard_Click",
            "MenuScript.btnHighScore_Click", "HighScoreMenu.BtnHighScore_Clicked", "HighScoreMenu.BtnSettings_Clicked",
            "MenuScript.Rate4Us_Click", "MenuScript.MoreGame_Click", "MenuScript.btnExit_Click");
        menu.groupOption = Make("GroupOption", menu.transform, false);
        Buttons(menu.groupOption.transform, "MenuScript.btnBack_Click");
        menu.groupHighScore = Make("GroupHighScore", menu.transform, false);
        Transform table = menu.groupHighScore.transform;
        // These are active, but they show only once their inactive group is activated.
        menu.btnEasy = Make("[MenuScript.btnHighScoreEasy_Click]", table);
        menu.btnHard = Make("[MenuScript.btnHighScoreHard_Click]", table);
        // MenuScript's lbName and lbScore take the label GameObjects, not the UILabel components.
        menu.lbName = Label("Names", table).gameObject;
        menu.lbScore = Label("Scores", table).gameObject;
        Buttons(table, "MenuScript.btnBack_Click");
        // The menu fields are set above, before IntroEnd.Start reads them on the first frame.
        Add<IntroEnd>("Intro", null).menu = menu;

        HighScoreMenu high = Add<HighScoreMenu>("HighScoreMenu", null);
        high.BlackBackground = Make("BlackBackground", high.transform, false);
        // PanelHighScore starts off screen and transparent, through Hidden.
        high.PanelHighScore = Hidden(Add<UIWidget>("PanelHighScore", high.transform));
        Transform panel = high.PanelHighScore.transform;
        high.Top1Name = Label("Top1Name", panel);
        high.Top1Score = Label("Top1Score", panel);
        high.Top2Name = Label("Top2Name", panel);
        high.Top2Score = Label("Top2Score", panel);
        high.Top3Name = Label("Top3Name", panel);
        high.Top3Score = Label("Top3Score", panel);
        high.Top4Name = Label("Top4Name", panel);
        high.Top4Score = Label("Top4Score", panel);
        high.SettingsBackground = Add<UISprite>("SettingsBackground", high.transform);
        high.SettingsBackground.alpha = 0;
        // The settings background starts transparent and squashed to zero width, so Show prints it
        // with "alpha 0.00" and a scale of 0 on x.
        high.SettingsBackground.transform.localScale = new Vector3(0, 1, 1);
        // Each Sound call adds its own root SoundManager, so this scene has one and each game
        // scene has another from Windows.
        Sound(high.SettingsBackground.transform);
    }

    public static void GameScene()
    {
        MainGame main = Add<MainGame>("MainGame", null);
        main.mainBoard = Add<UIPanel>("MainBoard", main.transform);
        main.mainBoard.height = 480;
        // The board sits under MainBoard, and panelScale points back to that same panel.
        GameClassical game = Add<GameClassical>("Board", main.mainBoard.transform);
        game.panelScale = main.mainBoard;
        // The finish window's name label becomes GameClassical's lbName.
        game.lbName = Windows(main);
        Transform hud = Hud(main, "GameClassical.BtnSearch_Clicked", "GameClassical.BtnReset_Clicked", "MainGame.btnWatchVideo_Click");
        game.lbLevel = Label("lbLevel", hud);
        game.lbMoney = Label("lbMoney", hud);
        game.txtSearchCount = Label("txtSearchCount", hud);
        game.txtResetCount = Label("txtResetCount", hud);

        // Prefabs is an inactive root, so the piece and line templates never show and Tap and
        // ShowBoard skip them.
        Transform prefabs = Make("Prefabs", null, false).transform;
        ObjectPoolManager pool = Add<ObjectPoolManager>("ObjectPoolManager", null);
        pool.PrfPiece = PiecePrefab(prefabs).GetComponent<Piece>();
        pool.PrfLine = Add<UISprite>("Line", prefabs).gameObject;

        Dialog dialog = Add<Dialog>("Dialog", null);
        dialog.GetComponent<UIPopUp>().TweenType = TweenType.SCALE;
        dialog.txtContent = Label("Content", dialog.transform);
        Buttons(dialog.transform, "Dialog.BtnAccept_Clicked", "Dialog.BtnCancel_Clicked");

        // Stretch is tagged and widened to 1.25 on x, so Show prints its scale.
        GameObject stretch = Make("Stretch", null);
        stretch.tag = "Stretch";
        stretch.transform.localScale = new Vector3(1.25f, 1, 1);
        Add<RescaleObject>("Background", stretch.transform);
    }

    public static void BoardScene()
    {
        MainGame main = Add<MainGame>("MainGame", null);
        main.mainBoard = Add<UIPanel>("MainBoard", main.transform);
        // The board variant sets a 720 x 420 clip region instead of a height.
        main.mainBoard.finalClipRegion = new Vector4(0, 0, 720, 420);
        GameBoard board = Add<GameBoard>("Board", main.mainBoard.transform);
        board.uiPanel = main.mainBoard;
        // The finish window's label is discarded here. GameBoard's lbName lives in FinishConfirm
        // instead.
        Windows(main);
        Transform hud = Hud(main);
        board.lbLevel = Label("lbLevel", hud);
        board.lbMoney = Label("lbMoney", hud);
        // The find and reset countdowns start at 30 and 60 seconds from scene start. Show prints
        // them as "30.0 s" and "60.0 s".
        board.cdFind = Add<CountdownButton>("CdFind", hud);
        board.cdFind.startTime = 30;
        board.cdReset = Add<CountdownButton>("CdReset", hud);
        board.cdReset.startTime = 60;

        // FinishConfirm is an inactive root with its own message, name label and MainGame yes/no
        // buttons, next to the ones Windows made.
        board.finishConfirm = Make("FinishConfirm", null, false);
        Label("Message", board.finishConfirm.transform, "Time is up. Your name:");
        board.lbName = Label("lbName", board.finishConfirm.transform);
        Buttons(board.finishConfirm.transform, "MainGame.btnFinishYes_Click", "MainGame.btnFinishNo_Click");

        Transform prefabs = Make("Prefabs", null, false).transform;
        // GameBoard takes the prefab's GameObject and the line's GameObject, where the pool in
        // GameScene takes the Piece component.
        board.piece = PiecePrefab(prefabs);
        board.prbLine = Add<UISprite>("Line", prefabs).gameObject;
    }

    /// <summary>The ad test screen, reading its ad network from url when one is given.</summary>
    public static void TestScene(string url)
    {
        Test test = Add<Test>("Test", null);
        // With no URL, Test keeps its own CheckAdsURL.
        if (url != null)
            test.CheckAdsURL = url;
        test.txtMessage = Add<Text>("Message", test.transform);
        Buttons(test.transform, "Test.ShowBanner_Clicked", "Test.DeleteBanner_Clicked", "Test.ShowInterstitial_Clicked");
        // Makes Level5, Level10 and Level20. Their names are plain, without brackets, and "click"
        // tells them apart by the name argument.
        foreach (int level in new[] { 5, 10, 20 })
        {
            TestLevel button = Add<TestLevel>("Level" + level, test.transform);
            button.level = level;
            Label("Label", button.transform);
        }
        Add<TestObject>("TestObject", null);
        Add<Menu>("Menu", null);
    }

    /// <summary>The pause and finish windows; gives back the finish window's name label.</summary>
    private static UILabel Windows(MainGame main)
    {
        // Both windows start inactive, and each panel inside also starts off screen and
        // transparent.
        main.pauseWindows = Make("PauseWindows", main.transform, false);
        main.panelPause = Hidden(Add<UIWidget>("PanelPause", main.pauseWindows.transform));
        Buttons(main.panelPause.transform, "MainGame.btnMenuResume_Click", "MainGame.btnMenuReset_Click", "MainGame.btnMenuExit_Click");
        Sound(main.panelPause.transform);
        main.finishWindows = Make("FinishWindows", main.transform, false);
        main.panelFinish = Hidden(Add<UIWidget>("PanelFinish", main.finishWindows.transform));
        Label("Message", main.panelFinish.transform, "Time is up. Your name:");
        UILabel name = Label("lbName", main.panelFinish.transform);
        Buttons(main.panelFinish.transform, "MainGame.btnFinishYes_Click", "MainGame.btnFinishNo_Click");
        return name;
    }

    private static Transform Hud(MainGame main, params string[] buttons)
    {
        Transform hud = Make("Hud", main.transform).transform;
        // The pause button comes first, then the buttons the scene passes.
        Buttons(hud, "MainGame.btnMenuPause_Click");
        Buttons(hud, buttons);
        // The timer's progress bar is a child, and Show prints its value to three places.
        TimerCount timer = Add<TimerCount>("Timer", hud);
        timer.progressBar = Add<UIProgressBar>("ProgressBar", timer.transform);
        return hud;
    }

    private static GameObject PiecePrefab(Transform prefabs)
    {
        Piece piece = Add<Piece>("Piece", prefabs);
        // thisSprite is on the piece object itself, while Avatar and the inactive Selected are
        // children. ShowBoard reads Selected being active as a selected piece.
        piece.thisSprite = piece.gameObject.AddComponent<UISprite>();
        piece.Avatar = Add<UISprite>("Avatar", piece.transform);
        piece.ObjSelected = Add<UISprite>("Selected", piece.transform, false);
        // The selection's alpha tween starts disabled.
        piece.tween = piece.ObjSelected.gameObject.AddComponent<TweenAlpha>();
        piece.tween.enabled = false;
        return piece.gameObject;
    }

    private static void Sound(Transform parent)
    {
        SoundManager sound = Add<SoundManager>("SoundManager", null);
        Buttons(parent, "SoundManager.BtnSound_Clicked", "SoundManager.BtnMusic_Clicked");
        sound.SoundMute = Make("SoundMute", parent);
        sound.MusicMute = Make("MusicMute", parent);
    }

    /// <summary>A panel waiting off screen, faded out, until its window slides it in.</summary>
    private static UIWidget Hidden(UIWidget panel)
    {
        panel.transform.localPosition = new Vector3(-1000, 0);
        panel.alpha = 0;
        return panel;
    }

    private static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The parent is set before SetActive, so an inactive parent also hides this object in the
        // hierarchy.
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    private static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    private static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    private static void Buttons(Transform parent, params string[] methods)
    {
        // "MenuScript.btnBack_Click" becomes "[MenuScript.btnBack_Click]", the text to pass as the
        // click target. The same button may appear in several groups.
        foreach (string method in methods)
            Make("[" + method + "]", parent);
    }
}

/// <summary>The end of the menu's intro animation, which shows the menu's buttons.</summary>
public class IntroEnd : MonoBehaviour
{
    public MenuScript menu;

    void Start()
    {
        // Runs once, on the first frame the Intro object is active, and relies on menu set by
        // MenuScene.
        menu.ShowMenuButtons();
    }
}
