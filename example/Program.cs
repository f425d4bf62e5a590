using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: registers the scenes, loads the menu (or, with "Test URL", the ad test
/// screen), then plays the commands read from standard input until it ends or the game quits.
/// Usage: Example [GameBoard | Test URL]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string first = args.Length > 0 ? args[0] : "";
        Scenes.Register(first == "GameBoard");
        if (first == "Test")
            Engine.LoadScene(() => Scenes.TestScene(args.Length > 1 ? args[1] : null));
        else
            Engine.LoadScene(Scenes.MenuScene);
        Engine.RunFrame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            Console.Write(Commands.Run(line));
        }
    }
}
