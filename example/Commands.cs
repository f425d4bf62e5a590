/*
 * Turns one text line into a simulated player action and runs it against the live objects. Run
 * splits the line into a verb, a first argument and the rest of the line, then dispatches to
 * Click, Tap or TypeText, or presses a key, waits, or renders the scene with Show. A missing or
 * malformed argument is caught and becomes the usage text. Only a command that got past parsing
 * advances one extra frame. Show walks the active object tree from its roots, then prints the grid
 * of whichever board component is active.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// What a player does, one command a line, each followed by a frame:
/// click Type.Method [Name], piece X Y, type Name text, key Escape, wait S, show.
/// </summary>
public static class Commands
{
    public static string Run(string line)
    {
        // A count of 3 keeps everything after the second word in words[2], so "type lbName Ash
        // Ketchum" gives {"type", "lbName", "Ash Ketchum"}.
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank line or a "#" line returns before the frame step at the end, so it does not
        // advance time.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return "";
        string output = "";
        try
        {
            switch (words[0])
            {
                case "click":
                    // A missing target throws IndexOutOfRangeException, which the usage handler
                    // catches; with no name, null lets Click match any object.
                    output = Click(words[1], words.Length > 2 ? words[2].Trim() : null);
                    break;
                case "piece":
                    // "piece 3 x" or "piece 3 4 5" (words[2] is then "4 5") fails int.Parse with
                    // FormatException and prints the usage text.
                    output = Tap(int.Parse(words[1]), int.Parse(words[2]));
                    break;
                case "type":
                    output = TypeText(words[1], words.Length > 2 ? words[2] : "");
                    break;
                case "key":
                    // An unknown key name makes Enum.Parse throw ArgumentException, which the
                    // usage handler catches. The key is down for exactly one frame, and the frame
                    // step below runs one more frame after its release.
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                    Engine.PressKey(key);
                    Engine.RunFrame();
                    Engine.ReleaseKey(key);
                    break;
                case "wait":
                    // The invariant culture makes "0.5" mean half a second whatever the machine's
                    // locale.
                    Engine.RunFor(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    output = Show();
                    break;
                default:
                    // An unknown verb returns before the frame step, so nothing advances.
                    return "Unknown command: " + line + "\n";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            return "Usage: click Type.Method [Name] | piece X Y | type Name text | key Escape | wait S | show\n";
        }
        // Runs after output is captured, so the output of "show" describes the state before this
        // extra frame.
        Engine.RunFrame();
        return output;
    }

    /// <summary>
    /// Calls the method on the first active component of the type, or on the one that the named
    /// object holds, as its button would.
    /// </summary>
    private static string Click(string target, string name)
    {
        // The last dot splits the type from the method: "MenuScript.btnStart_Click" has its dot at
        // 10, giving type "MenuScript" and method "btnStart_Click". With no dot, dot is -1, Max
        // gives an empty type name, GetType returns null, and the result is "No button".
        int dot = target.LastIndexOf('.');
        System.Type type = typeof(MainGame).Assembly.GetType(target.Substring(0, Math.Max(dot, 0)));
        MethodInfo method = type == null ? null : type.GetMethod(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance);
        if (method == null)
            return "No button " + target + "\n";
        // Takes the first matching object in Engine.Objects order that carries the type. A name
        // only narrows the search, such as choosing Level10 among several TestLevel objects.
        Component component = Engine.Objects.Where(go => go.activeInHierarchy && (name == null || go.name == name))
            .Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
        if (component == null)
            return "No active " + type.Name + "\n";
        // A one-parameter method is handed the component's own GameObject as its sender; any other
        // method gets no arguments.
        object[] args = method.GetParameters().Length == 1 ? new object[] { component.gameObject } : null;
        Engine.Invoke(() => method.Invoke(component, args));
        return "";
    }

    /// <summary>
    /// Fires the onClick of the active Piece whose grid position is X, Y, passing the piece's
    /// GameObject, as a tap on it would.
    /// </summary>
    private static string Tap(int x, int y)
    {
        foreach (GameObject go in Engine.Objects)
        {
            Piece piece = go.GetComponent<Piece>();
            if (piece != null && go.activeInHierarchy && piece.X == x && piece.Y == y)
            {
                UIEventListener listener = go.GetComponent<UIEventListener>();
                if (listener != null && listener.onClick != null)
                    Engine.Invoke(() => listener.onClick(go));
                // A piece found without a listener or handler still returns an empty result and
                // does nothing.
                return "";
            }
        }
        return "No piece at " + x + " " + y + "\n";
    }

    /// <summary>
    /// Overwrites the text of the first active object with this name that carries a UILabel. "type
    /// lbName" with no text clears the label.
    /// </summary>
    private static string TypeText(string name, string text)
    {
        foreach (GameObject go in Engine.Objects)
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && go.name == name && go.activeInHierarchy)
            {
                label.text = text;
                return "";
            }
        }
        return "No label " + name + "\n";
    }

    /// <summary>The active objects as a tree, with what they show, then the board.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        foreach (GameObject go in Engine.Objects)
        {
            // Starts only from root objects; ShowObject recurses into the children, so each object
            // is printed once.
            if (go.transform.parent == null)
                ShowObject(s, go, 0);
        }
        int[,] matrix = null;
        // When both boards are active, the GameClassical matrix is the one shown.
        if (GameClassical.Instance != null && GameClassical.Instance.gameObject.activeInHierarchy)
            matrix = GameClassical.Instance.Matrix;
        else if (GameBoard.Instance != null && GameBoard.Instance.gameObject.activeInHierarchy)
            matrix = GameBoard.Instance.Matrix;
        if (matrix != null)
            ShowBoard(s, matrix);
        return s.ToString();
    }

    private static void ShowObject(StringBuilder s, GameObject go, int depth)
    {
        // Returning here also skips the whole subtree. Pieces are left out because ShowBoard
        // prints them as a grid.
        if (!go.activeInHierarchy || go.GetComponent<Piece>() != null)
            return;
        // Indents two spaces per level of depth.
        s.Append(' ', depth * 2).Append(go.name);
        UILabel label = go.GetComponent<UILabel>();
        UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
        // A UILabel's text wins over a UI.Text's. Newlines become " / " so each object stays on
        // one line.
        if (label != null || text != null)
            s.Append(" \"").Append((label != null ? label.text : text.text).Replace("\n", " / ")).Append('"');
        UIRect rect = go.GetComponent<UIRect>();
        // Prints alpha only when it differs from 1, and prints scale only when x or y differs from
        // 1; z is ignored.
        if (rect != null && rect.alpha != 1f)
            s.AppendFormat(CultureInfo.InvariantCulture, " alpha {0:F2}", rect.alpha);
        Vector3 scale = go.transform.localScale;
        if (scale.x != 1f || scale.y != 1f)
            s.Append(" scale ").Append(scale);
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        if (bar != null)
            s.AppendFormat(CultureInfo.InvariantCulture, " value {0:F3}", bar.value);
        CountdownButton countdown = go.GetComponent<CountdownButton>();
        if (countdown != null)
            s.AppendFormat(CultureInfo.InvariantCulture, " {0:F1} s", countdown.currentTime);
        s.Append('\n');
        foreach (Transform child in go.transform)
            ShowObject(s, child.gameObject, depth + 1);
    }

    /// <summary>The kind of each cell, top row first; .. is cleared, * marks a selected piece.</summary>
    private static void ShowBoard(StringBuilder s, int[,] matrix)
    {
        // The matrix has a one-cell border on every side, so an 8 x 6 board is a 10 x 8 matrix and
        // board cell (x, y) sits at [x + 1, y + 1].
        int cols = matrix.GetLength(0) - 2;
        int rows = matrix.GetLength(1) - 2;
        bool[,] selected = new bool[cols, rows];
        foreach (GameObject go in Engine.Objects)
        {
            Piece piece = go.GetComponent<Piece>();
            // The bounds check keeps out-of-grid pieces from indexing past selected. A piece
            // counts as selected while its ObjSelected object is active itself.
            if (piece != null && go.activeInHierarchy && piece.ObjSelected.gameObject.activeSelf && piece.X < cols && piece.Y < rows)
                selected[piece.X, piece.Y] = true;
        }
        s.Append("Board (kind of each piece at column X, row Y; .. cleared, * selected):\n");
        // Rows are printed from the highest Y down, so row 0 comes last.
        for (int y = rows - 1; y >= 0; y--)
        {
            s.AppendFormat("{0,3} |", y);
            for (int x = 0; x < cols; x++)
            {
                int kind = matrix[x + 1, y + 1];
                // Each cell takes four characters: a negative kind prints " ..", and 7 prints "
                // 07", then either '*' or a space. This matches the four-character header cells.
                s.Append(kind < 0 ? " .." : kind.ToString(" 00")).Append(selected[x, y] ? '*' : ' ');
            }
            s.Append('\n');
        }
        // Five spaces line up with the "{0,3} |" prefix on each row.
        s.Append("     ");
        for (int x = 0; x < cols; x++)
            s.AppendFormat("{0,3} ", x);
        s.Append('\n');
    }
}
