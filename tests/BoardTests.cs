/*
 * Plays the GameBoard variant in easy mode: each test launches with "GameBoard" and presses easy.
 * The game starts on a 6 by 6 matrix whose inner 4 by 4 cells hold 16 pieces. Pairs are found with
 * the board's own min_way rule and matched by taps. The tests then follow score, board growth per
 * level, save on exit and continue, border paths and time-out.
 */
using System.Linq;
using Xunit;

/// <summary>The game built on GameBoard, as the program starts it with "GameBoard".</summary>
public class BoardTests : Play
{
    public BoardTests()
    {
        Launch("GameBoard");
        Run("click MenuScript.btnEasy_Click");
    }

    private static GameBoard Board
    {
        get { return GameBoard.Instance; }
    }

    [Fact]
    public void EasyBoardScoresOneAMatchGrowsByLevelContinuesAfterExitAndRestarts()
    {
        Assert.Equal(new[] { 6, 6 }, new[] { Board.Matrix.GetLength(0), Board.Matrix.GetLength(1) });
        // Every kind other than the empty marker -1 appears exactly twice, so the 16 pieces form 8
        // distinct pairs.
        Assert.All(Board.Matrix.Cast<int>().Where(k => k != -1).GroupBy(k => k), kind => Assert.Equal(2, kind.Count()));
        Match(FindPair(Board.Matrix, Board.min_way));
        Assert.Equal("1", Label("lbMoney"));
        // One match removes 2 of 16 pieces and adds one to money, so each match is worth one point
        // here.
        Assert.Equal(14, Pieces(Board.Matrix));
        // Seven more matches clear the last 14 pieces; level 2 adds a row, growing the matrix from
        // 6 by 6 to 6 by 7.
        for (int n = 0; n < 7; n++)
            Match(FindPair(Board.Matrix, Board.min_way));
        Assert.Equal("Level: 2", Label("lbLevel"));
        Assert.Equal(new[] { 6, 7 }, new[] { Board.Matrix.GetLength(0), Board.Matrix.GetLength(1) });
        Match(FindPair(Board.Matrix, Board.min_way));
        // Cloned because the board keeps changing the same array; the copy is compared with what
        // Continue restores.
        int[,] saved = (int[,])Board.Matrix.Clone();

        // The one-second wait lets the pause window open before Exit is pressed; exiting saves and
        // returns to the menu.
        Run("click MainGame.btnMenuPause_Click", "wait 1", "click MainGame.btnMenuExit_Click");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<MenuScript>());
        Launch("GameBoard");
        Run("click MenuScript.btnContinue_Click");
        Assert.Equal(Mode.Easy, GameMode.Mode);
        Assert.Equal("Level: 2", Label("lbLevel"));
        // Money 9 is the 8 level-1 matches plus the one level-2 match, so the score survives the
        // save.
        Assert.Equal("9", Label("lbMoney"));
        Assert.Equal(saved.Cast<int>(), Board.Matrix.Cast<int>());
        // Only a range is checked because the countdown kept running while the game was played
        // before the exit.
        Assert.InRange(Board.cdFind.currentTime, 20, 29.5f);
        // Nine matches clear the other 18 of level 2's 20 pieces, and level 3 widens the matrix to
        // 8 by 7.
        for (int n = 0; n < 9; n++)
            Match(FindPair(Board.Matrix, Board.min_way));
        Assert.Equal("Level: 3", Label("lbLevel"));
        Assert.Equal(new[] { 8, 7 }, new[] { Board.Matrix.GetLength(0), Board.Matrix.GetLength(1) });

        // Reset from the pause window starts over at level 1 with zero money, and all 16 pieces
        // and their objects are back.
        Run("click MainGame.btnMenuPause_Click", "wait 1", "click MainGame.btnMenuReset_Click");
        Assert.Equal("Level: 1", Label("lbLevel"));
        Assert.Equal("0", Label("lbMoney"));
        Assert.Equal(16, Pieces(Board.Matrix));
        Assert.Equal(16, ActivePieces());
        NoExceptionLogged();
    }

    [Fact]
    public void RaysReachTheFarBorderOfABoardWithMoreRowsThanColumns()
    {
        // Eight matches clear level 1, leaving level 2's 6 by 7 matrix, whose outer ring stays
        // empty.
        for (int n = 0; n < 8; n++)
            Match(FindPair(Board.Matrix, Board.min_way));
        // Level 2 has 4 columns and 5 rows: (0,0) and (2,4) join only around the border below.
        for (int x = 0; x < 6; x++)
            for (int y = 0; y < 7; y++)
                Board.Matrix[x, y] = x > 1 && x < 5 && y > 0 && y < 6 ? 30 : -1;
        // Blockers fill board columns 1 to 3, so the only route runs down the empty column 0,
        // along matrix row 6 and up into (2,4); min_way must search to the last row of a board
        // taller than wide.
        Board.Matrix[1, 1] = Board.Matrix[3, 5] = 7;
        Assert.True(Board.min_way(0, 0, 2, 4));
    }

    [Fact]
    public void TimeOutShowsTheFinishConfirmAndYesKeepsTheScoreInTheModesTable()
    {
        Match(FindPair(Board.Matrix, Board.min_way));
        // Three hundred seconds run out the countdown, which sets FINISH, opens FinishConfirm and
        // shows a banner.
        Run("wait 300");
        Assert.Equal(MainGameState.FINISH, MainGame.Instance.mainGameState);
        Assert.True(Find("FinishConfirm").activeSelf);
        Assert.True(Logged("AdMob: banner shown"));
        // Typing Ann into lbName and pressing Yes stores the one-point score in the easy table,
        // drops the save and returns to the menu.
        Run("type lbName Ann", "click MainGame.btnFinishYes_Click");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<MenuScript>());
        // Reloading from PlayerPrefs shows the score was written to storage, not just kept in the
        // in-memory list.
        SaveData.LoadHighScore();
        Assert.Equal(("Ann", 1), (HighScore.lstHighScoreEasy[0].Name, HighScore.lstHighScoreEasy[0].Score));
        Assert.False(SaveData.HasSave());
        NoExceptionLogged();
    }
}
