using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's program on a PlayerPrefs file of its own and plays it with the
/// example's commands, as a player would.
/// </summary>
public abstract class Play : IDisposable
{
    private readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    protected Play()
    {
        Engine.Output = null;
        Engine.PrefsFile = prefs;
        Launch();
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        File.Delete(prefs);
    }

    /// <summary>Starts the program afresh, as its Main does; saved PlayerPrefs are kept.</summary>
    protected static void Launch(params string[] args)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Console.SetIn(new StringReader(""));
        Program.Main(args);
    }

    protected static string Run(params string[] lines)
    {
        return string.Concat(lines.Select(Commands.Run));
    }

    protected static GameClassical Game
    {
        get { return GameClassical.Instance; }
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(go => go.name == name);
    }

    protected static string Label(string name)
    {
        return Find(name).GetComponent<UILabel>().text;
    }

    protected static bool Logged(string text)
    {
        return Engine.Log.Any(line => line.Contains(text));
    }

    protected static int Pieces(int[,] matrix)
    {
        return matrix.Cast<int>().Count(kind => kind != -1);
    }

    protected static int ActivePieces()
    {
        return Engine.Objects.Count(go => go.activeInHierarchy && go.GetComponent<Piece>() != null);
    }

    /// <summary>The first pair of one kind that the board's own path rule joins.</summary>
    protected static int[] FindPair(int[,] matrix, Func<int, int, int, int, bool> joins)
    {
        int cols = matrix.GetLength(0) - 2;
        int cells = cols * (matrix.GetLength(1) - 2);
        for (int a = 0; a < cells; a++)
        {
            for (int b = a + 1; b < cells; b++)
            {
                int kind = matrix[a % cols + 1, a / cols + 1];
                if (kind != -1 && kind == matrix[b % cols + 1, b / cols + 1] && joins(a % cols, a / cols, b % cols, b / cols))
                    return new[] { a % cols, a / cols, b % cols, b / cols };
            }
        }
        throw new InvalidOperationException("No pair to match");
    }

    protected static int[] FindPair()
    {
        return FindPair(Game.Matrix, Game.min_way);
    }

    /// <summary>Taps both pieces and waits for the match to finish.</summary>
    protected static void Match(int[] pair)
    {
        Run("piece " + pair[0] + " " + pair[1], "piece " + pair[2] + " " + pair[3], "wait 0.6");
    }

    protected static void NoExceptionLogged()
    {
        Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));
    }
}
