/*
 * Checks the classical screen in hard mode as started from the menu. Its 16 by 8 board of 128
 * pieces sits in a matrix with a -1 border, so board cell (x,y) is matrix cell [x+1,y+1]. The
 * tests cover matching, level progress, hints, reshuffle, timer, pause, save and continue, and the
 * rewarded-video dialog. The constructor presses start after the base class has launched the
 * program, so each test begins on a fresh level-1 board from random seed 7.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the classical game screen, played from the menu.</summary>
public class GameTests : Play
{
    public GameTests()
    {
        Run("click MenuScript.btnStart_Click");
    }

    [Fact]
    public void StartDealsAFullHardBoardAtLevelOne()
    {
        Assert.Equal(Mode.Hard, GameMode.Mode);
        // All 128 cells are filled at level 1.
        Assert.Equal(128, Pieces(Game.Matrix));
        Assert.Equal("Level: 1", Label("lbLevel"));
        Assert.Equal("0", Label("lbMoney"));
        // A level-1 game starts with three hints and one reshuffle.
        Assert.Equal("3", Label("txtSearchCount"));
        Assert.Equal("1", Label("txtResetCount"));
        // The show command returns the board as text; with seed 7 it contains the fragment "  7
        // |".
        Assert.Contains("  7 |", Run("show"));
        // A save is written as soon as the game starts, before any move.
        Assert.True(SaveData.HasSave());
    }

    [Fact]
    public void MatchingAPairClearsItAndScoresTwenty()
    {
        int[] pair = FindPair();
        Run("piece " + pair[0] + " " + pair[1], "piece " + pair[2] + " " + pair[3]);
        Assert.True(Logged("MasterAudio: play match"));
        // The match sound is logged right after the second tap; the 0.6-second wait lets the clear
        // finish before the cells are read.
        Run("wait 0.6");
        // FindPair returns board coordinates, so each is shifted by one past the border to index
        // the matrix.
        Assert.Equal(-1, Game.Matrix[pair[0] + 1, pair[1] + 1]);
        Assert.Equal(-1, Game.Matrix[pair[2] + 1, pair[3] + 1]);
        Assert.Equal(126, Pieces(Game.Matrix));
        // One pair is worth 20 points, and input is accepted again once the match is done.
        Assert.Equal("20", Label("lbMoney"));
        Assert.True(Game.CanClick);
    }

    [Fact]
    public void ClearingTheBoardDealsTheNextLevelKeepingTheScore()
    {
        // Sixty-four matches clear all 128 pieces; 64 times 20 gives the 1280 carried into level
        // 2, which raises hints to 5 and reshuffles to 2 and is written to the save.
        for (int n = 0; n < 64; n++)
            Match(FindPair());
        Assert.Equal("Level: 2", Label("lbLevel"));
        Assert.Equal("1280", Label("lbMoney"));
        Assert.Equal("5", Label("txtSearchCount"));
        Assert.Equal("2", Label("txtResetCount"));
        Assert.Equal(128, Pieces(Game.Matrix));
        Assert.Equal(2, SaveData.Load().Level);
    }

    [Fact]
    public void HintMarksAJoinablePairUntilHintsRunOut()
    {
        // A hint spends one of three and marks the two pieces held in tweenA and tweenB; they
        // share an id and min_way joins them.
        Run("click GameClassical.BtnSearch_Clicked");
        Assert.Equal("2", Label("txtSearchCount"));
        Piece a = Game.tweenA;
        Piece b = Game.tweenB;
        Assert.Equal(a.Id, b.Id);
        Assert.True(Game.min_way(a.X, a.Y, b.X, b.Y));
        Assert.Equal(2, Engine.Objects.Count(go => go.name == "Selected" && go.activeInHierarchy));
        // Three more presses with two hints left end at "0", so the count stops at zero.
        Run("click GameClassical.BtnSearch_Clicked", "click GameClassical.BtnSearch_Clicked", "click GameClassical.BtnSearch_Clicked");
        Assert.Equal("0", Label("txtSearchCount"));
    }

    [Fact]
    public void ReshuffleMovesTheKindsOnceAndKeepsAPair()
    {
        int[,] before = (int[,])Game.Matrix.Clone();
        Run("click GameClassical.BtnReset_Clicked");
        int[,] after = (int[,])Game.Matrix.Clone();
        Assert.Equal("0", Label("txtResetCount"));
        // Sorted contents are equal, so the reshuffle only moves kinds around, neither adding nor
        // removing any, and CanEat shows a joinable pair remains.
        Assert.Equal(before.Cast<int>().OrderBy(k => k), after.Cast<int>().OrderBy(k => k));
        Assert.NotEqual(before.Cast<int>(), after.Cast<int>());
        Assert.True(Game.CanEat());
        // Index i walks the 16 by 8 pieces row by row; for example, i = 17 is piece (1,1) and
        // matrix cell [2,2]. Each piece's Id must follow its cell's new kind.
        Assert.All(Enumerable.Range(0, 128), i => Assert.Equal(after[i % 16 + 1, i / 16 + 1], Game.PokemonPiece[i % 16, i / 16].Id));
        // The single reshuffle is spent, so a second press leaves the board unchanged.
        Run("click GameClassical.BtnReset_Clicked");
        Assert.Equal(after.Cast<int>(), Game.Matrix.Cast<int>());
    }

    [Fact]
    public void TimerStopsWhilePausedAndTimeOutOpensTheFinishWindow()
    {
        Run("wait 10");
        float playing = TimerCount.Instance.currentTime;
        // After ten seconds the countdown reads 288 to 290; later, 300 more seconds after resuming
        // are enough to reach zero.
        Assert.InRange(playing, 288, 290);
        Run("click MainGame.btnMenuPause_Click", "wait 20");
        // Compared exactly: twenty paused seconds must not move the countdown at all.
        Assert.Equal(playing, TimerCount.Instance.currentTime);
        Run("click MainGame.btnMenuResume_Click", "wait 300");
        Assert.Equal(MainGameState.FINISH, MainGame.Instance.mainGameState);
        Assert.True(Find("FinishWindows").activeSelf);
        Assert.Equal(1f, Find("PanelFinish").GetComponent<UIWidget>().alpha);
        Assert.True(Logged("AdMob: banner shown"));
    }

    [Fact]
    public void EscapeAndButtonsPauseResumeAndRestart()
    {
        // Escape toggles pause: one press opens the pause window and hides the main board, the
        // next resumes with the board fully visible.
        Run("key Escape", "wait 0.5");
        Assert.Equal(MainGameState.PAUSE, MainGame.Instance.mainGameState);
        Assert.True(Find("PauseWindows").activeSelf);
        Assert.False(Find("MainBoard").activeSelf);
        Run("key Escape", "wait 0.5");
        Assert.Equal(MainGameState.PLAYING, MainGame.Instance.mainGameState);
        Assert.False(Find("PauseWindows").activeSelf);
        Assert.Equal(1f, MainGame.Instance.mainBoard.alpha);
        // Two quick presses end in play and three end paused, so each Escape flips the state even
        // while the window is still animating.
        Run("key Escape", "key Escape", "wait 0.5");
        Assert.True(Find("MainBoard").activeSelf);
        Run("key Escape", "key Escape", "key Escape", "wait 0.5");
        Assert.True(Find("PauseWindows").activeSelf);
        Run("key Escape", "wait 0.5");

        Match(FindPair());
        // Reset from pause restarts the level: play resumes, money is cleared, all 128 pieces
        // return, and tapping (0,0) prints nothing and selects the piece at once.
        Run("click MainGame.btnMenuPause_Click", "wait 0.5", "click MainGame.btnMenuReset_Click");
        Assert.Equal(MainGameState.PLAYING, MainGame.Instance.mainGameState);
        Assert.Equal("0", Label("lbMoney"));
        Assert.Equal(128, Pieces(Game.Matrix));
        Assert.True(Find("MainBoard").activeSelf);
        Assert.Equal(1f, MainGame.Instance.mainBoard.alpha);
        Assert.Equal("", Run("piece 0 0"));
        Assert.True(Game.lastClick.IsSelected);
    }

    [Fact]
    public void ExitSavesAndContinueRestoresTheGame()
    {
        Match(FindPair());
        // A hint is used and five seconds pass, so the save must carry the hint count and timer as
        // well as the board.
        Run("click GameClassical.BtnSearch_Clicked", "wait 5");
        int[,] board = (int[,])Game.Matrix.Clone();
        float time = TimerCount.Instance.currentTime;
        Run("click MainGame.btnMenuExit_Click");
        // Leaving the game shows an interstitial before the menu appears.
        Assert.True(Logged("AdMob: interstitial shown"));
        Assert.NotNull(Object.FindObjectOfType<MenuScript>());

        Run("click MenuScript.btnContinue_Click");
        Assert.Equal(board.Cast<int>(), Game.Matrix.Cast<int>());
        Assert.Equal("20", Label("lbMoney"));
        Assert.Equal("Level: 1", Label("lbLevel"));
        Assert.Equal("2", Label("txtSearchCount"));
        Assert.Equal("1", Label("txtResetCount"));
        // The restored countdown is at most one second below its value at exit.
        Assert.InRange(TimerCount.Instance.currentTime, time - 1, time);
        // Only 126 piece objects are active, so the cleared pair stays hidden after the board is
        // rebuilt.
        Assert.Equal(126, ActivePieces());
    }

    [Fact]
    public void RewardedVideoThroughTheDialogGivesAHint()
    {
        // Accepting the dialog logs a rewarded video, raises the hints from 3 to 4 and closes the
        // dialog.
        Run("click MainGame.btnWatchVideo_Click", "wait 0.5");
        Assert.Equal("Do you want to view Video Ads to earn 1 Find Point?", Label("Content"));
        Run("click Dialog.BtnAccept_Clicked", "wait 0.5");
        Assert.True(Logged("AdMob: rewarded video shown"));
        Assert.Equal("4", Label("txtSearchCount"));
        Assert.False(Find("Dialog").activeSelf);
    }
}
