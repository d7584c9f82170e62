using System;
using UnityEngine;

/// <summary>
/// The start: does Unity's part of loading the game's scenes, then runs the stand-in's loop on
/// typed commands. The save folder comes from UNITY_PERSISTENT_DATA_PATH.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("_MainMenu");
        GameConsole.Run(Console.In, Console.IsInputRedirected);
    }
}
