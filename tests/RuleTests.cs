/*
 * Checks the rules under the classical game by setting its matrix by hand and reading its private
 * state. It covers min_way's paths and stored corners, sliding after a match for each level
 * family, dealing, tap selection, per-mode high scores and continuing a partly cleared board.
 * Cells and PathOf turn short text such as "2,2 5,2" into coordinates and a test board, so each
 * case reads as data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules the classical game's jobs rest on: paths, slides, dealing, taps, saves.</summary>
public class RuleTests : Play
{
    private static int[] Cells(string cells)
    {
        // Splits on spaces and commas and drops empty pieces, so "2,2 5,2" gives [2,2,5,2] and ""
        // gives no cells.
        return cells.Split(' ', ',').Where(s => s != "").Select(int.Parse).ToArray();
    }

    private static string PathOf(string ends, string blockers, bool fullBoard = false)
    {
        // Starts a game so the matrix exists, then overwrites all 18 by 10 cells: -1 everywhere,
        // or kind 30 on the inner 16 by 8 when fullBoard is set.
        Run("click MenuScript.btnStart_Click");
        int[] e = Cells(ends);
        int[] b = Cells(blockers);
        for (int x = 0; x < 18; x++)
            for (int y = 0; y < 10; y++)
                Game.Matrix[x, y] = fullBoard && x > 0 && x < 17 && y > 0 && y < 9 ? 30 : -1;
        for (int i = 0; i < b.Length; i += 2)
            Game.Matrix[b[i] + 1, b[i + 1] + 1] = 30;
        // Both ends get kind 7, distinct from the blockers' 30, each shifted by one past the
        // border.
        Game.Matrix[e[0] + 1, e[1] + 1] = Game.Matrix[e[2] + 1, e[3] + 1] = 7;
        if (!Game.min_way(e[0], e[1], e[2], e[3]))
            return "none";
        // min_way leaves its route in the private lstLinePoint list; its points are joined in
        // order, ends included, for example "(2,2) (5,2) (5,4)" for one turn.
        FieldInfo points = typeof(GameClassical).GetField("lstLinePoint", BindingFlags.NonPublic | BindingFlags.Instance);
        return string.Join(" ", (List<Point>)points.GetValue(Game));
    }

    /// <summary>
    /// The cases run from a straight line through one and two turns. In the last, 3,0 blocks the
    /// straight way and 2,1 and 5,1 block the way down, so the path goes out through row -1 above
    /// the board.
    /// </summary>
    [Theory]
    [InlineData("2,2 5,2", "", "(2,2) (5,2)")]
    [InlineData("2,2 5,4", "", "(2,2) (5,2) (5,4)")]
    [InlineData("5,2 2,4", "2,3", "(5,2) (5,4) (2,4)")]
    [InlineData("4,6 2,2", "3,2", "(4,6) (2,6) (2,2)")]
    [InlineData("2,0 5,0", "3,0 2,1 5,1", "(2,0) (2,-1) (5,-1) (5,0)")]
    public void PathsTakeAtMostTwoTurnsAndGiveTheirCorners(string ends, string blockers, string path)
    {
        Assert.Equal(path, PathOf(ends, blockers));
    }

    [Fact]
    public void PairWithNoFreePathIsNotJoined()
    {
        // With every other cell filled, neither end has a free neighbour, so min_way returns
        // false.
        Assert.Equal("none", PathOf("2,2 5,2", "", true));
    }

    /// <summary>
    /// Each level 1 to 9 is started through CurrentLevel; the gaps are where the freed cells end
    /// up. For example, at level 4, clearing 7,3 and 8,3 leaves gaps at 14,3 and 15,3, so the row
    /// closes up toward its left end.
    /// </summary>
    [Theory]
    [InlineData(1, "7,3 8,3", "7,3 8,3")]
    [InlineData(2, "7,3 7,4", "7,0 7,1")]
    [InlineData(3, "7,3 7,4", "7,6 7,7")]
    [InlineData(4, "7,3 8,3", "14,3 15,3")]
    [InlineData(5, "7,3 8,3", "0,3 1,3")]
    [InlineData(6, "7,3 7,4", "7,0 7,7")]
    [InlineData(7, "7,3 8,3", "0,3 15,3")]
    [InlineData(8, "7,1 7,2", "7,2 7,3")]
    [InlineData(9, "5,3 6,3", "6,3 7,3")]
    public void EachLevelFamilySlidesThePiecesIntoTheGaps(int level, string pair, string gaps)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Run("click MenuScript.btnHard_Click");
        int[] p = Cells(pair);
        for (int i = 0; i < 4; i += 2)
        {
            // Kind 40 is outside the 35 kinds dealt, so the two cells form a pair of their own for
            // Match to clear.
            Game.PokemonPiece[p[i], p[i + 1]].SetImage(40);
            Game.Matrix[p[i] + 1, p[i + 1] + 1] = 40;
        }
        Match(p);
        List<string> empty = new List<string>();
        for (int x = 0; x < 16; x++)
        {
            for (int y = 0; y < 8; y++)
            {
                Piece piece = Game.PokemonPiece[x, y];
                // After the slide each piece object still sits at its own x and y, and each filled
                // cell's piece is active and carries the cell's kind.
                Assert.Equal(new[] { x, y }, new[] { piece.X, piece.Y });
                if (Game.Matrix[x + 1, y + 1] == -1)
                    empty.Add(x + "," + y);
                else
                    Assert.True(piece.gameObject.activeInHierarchy && piece.Id == Game.Matrix[x + 1, y + 1]);
            }
        }
        // Both lists are sorted because the empty cells are collected column by column.
        Assert.Equal(gaps.Split(' ').OrderBy(c => c), empty.OrderBy(c => c));
    }

    [Fact]
    public void NewBoardDealsEveryKindInPairsWithAPairToMatch()
    {
        Run("click MenuScript.btnStart_Click");
        IEnumerable<IGrouping<int, int>> kinds = Game.Matrix.Cast<int>().Where(k => k != -1).GroupBy(k => k);
        // Kinds 0 to 34 all appear, each an even number of times.
        Assert.Equal(Enumerable.Range(0, 35), kinds.Select(k => k.Key).OrderBy(k => k));
        Assert.All(kinds, kind => Assert.Equal(0, kind.Count() % 2));
        Assert.True(Game.CanEat());
    }

    [Fact]
    public void TapsMoveTheSelectionAndABlockedPairIsDropped()
    {
        Run("click MenuScript.btnStart_Click");
        Piece first = Game.PokemonPiece[0, 0];
        Piece other = Game.PokemonPiece.Cast<Piece>().First(p => p.Id != first.Id);
        // Tapping a piece of a different kind moves the selection to it, and tapping it again
        // keeps it selected.
        Run("piece 0 0", "piece " + other.X + " " + other.Y, "piece " + other.X + " " + other.Y);
        Assert.Same(other, Game.lastClick);
        Assert.False(first.IsSelected);
        Assert.True(other.IsSelected);

        // The negated path rule makes FindPair return the first same-kind pair min_way cannot
        // join; tapping it clears the selection and removes nothing.
        int[] blocked = FindPair(Game.Matrix, (x1, y1, x2, y2) => !Game.min_way(x1, y1, x2, y2));
        Run("piece " + blocked[0] + " " + blocked[1], "piece " + blocked[2] + " " + blocked[3], "wait 0.6");
        Assert.Null(Game.lastClick);
        Assert.False(Game.PokemonPiece[blocked[0], blocked[1]].IsSelected);
        Assert.Equal(128, Pieces(Game.Matrix));
    }

    [Fact]
    public void HighScoresAreKeptPerModeBestFirst()
    {
        // The fresh prefs file has no scores. Mode 1 fills the easy table and mode 3 the hard one,
        // and the mode-2 score appears in neither.
        SaveData.LoadHighScore();
        Assert.Empty(HighScore.lstHighScoreEasy);
        Assert.Empty(HighScore.lstHighScoreHard);
        SaveData.SaveHighScore(new ScoreData { Name = "a", Score = 10 }, 1);
        SaveData.SaveHighScore(new ScoreData { Name = "b", Score = 30 }, 1);
        SaveData.SaveHighScore(new ScoreData { Name = "n", Score = 99 }, 2);
        SaveData.SaveHighScore(new ScoreData { Name = "d", Score = 20 }, 3);
        SaveData.SaveHighScore(new ScoreData { Name = "e", Score = 50 }, 3);
        SaveData.LoadHighScore();
        Assert.Equal(new[] { "b", "a" }, HighScore.lstHighScoreEasy.Select(s => s.Name));
        Assert.Equal(new[] { "e", "d" }, HighScore.lstHighScoreHard.Select(s => s.Name));
    }

    [Fact]
    public void ContinuedBoardWithClearedCellsPlaysAndRestartsCleanly()
    {
        // A level-2 game is matched once, saved by Exit, continued and matched again; money 40
        // shows both 20-point matches kept, and Reset then brings back all 128 piece objects
        // without any logged exception.
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Run("click MenuScript.btnHard_Click");
        Match(FindPair());
        Run("click MainGame.btnMenuExit_Click", "click MenuScript.btnContinue_Click");
        Match(FindPair());
        Assert.Equal("40", Label("lbMoney"));
        Run("click MainGame.btnMenuPause_Click", "wait 0.5", "click MainGame.btnMenuReset_Click", "wait 0.1");
        Assert.Equal(128, ActivePieces());
        NoExceptionLogged();
    }
}
