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
    public void EasyBoardScoresOneAMatchGrowsByLevelAndContinuesInItsMode()
    {
        Assert.Equal(new[] { 6, 6 }, new[] { Board.Matrix.GetLength(0), Board.Matrix.GetLength(1) });
        Assert.All(Board.Matrix.Cast<int>().Where(k => k != -1).GroupBy(k => k), kind => Assert.Equal(2, kind.Count()));
        Match(FindPair(Board.Matrix, Board.min_way));
        Assert.Equal("1", Label("lbMoney"));
        Assert.Equal(14, Pieces(Board.Matrix));
        for (int n = 0; n < 7; n++)
            Match(FindPair(Board.Matrix, Board.min_way));
        Assert.Equal("Level: 2", Label("lbLevel"));
        Assert.Equal(new[] { 6, 7 }, new[] { Board.Matrix.GetLength(0), Board.Matrix.GetLength(1) });
        int[,] saved = (int[,])Board.Matrix.Clone();

        Launch("GameBoard");
        Run("click MenuScript.btnContinue_Click");
        Assert.Equal(Mode.Easy, GameMode.Mode);
        Assert.Equal("Level: 2", Label("lbLevel"));
        Assert.Equal("8", Label("lbMoney"));
        Assert.Equal(saved.Cast<int>(), Board.Matrix.Cast<int>());
        Assert.InRange(Board.cdFind.currentTime, 20, 29.5f);
        NoExceptionLogged();
    }

    [Fact]
    public void TimeOutShowsTheFinishConfirmAndABanner()
    {
        Run("wait 300");
        Assert.Equal(MainGameState.FINISH, MainGame.Instance.mainGameState);
        Assert.True(Find("FinishConfirm").activeSelf);
        Assert.True(Logged("AdMob: banner shown"));
        NoExceptionLogged();
    }
}
