using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, from a fresh save folder, and drives it by the console's commands.</summary>
static class Play
{
    public static StringWriter output;
    public static string saveFolder;

    /// <summary>A fresh save folder; with a level, a save made by the game's own SaveLoadManager.</summary>
    public static void FreshSave(int level = 0, Action setup = null)
    {
        saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
        ClearSaveData();
        if (level > 0)
        {
            SaveData.currentLevel = level;
            setup?.Invoke();
            SaveLoadManager.Save();
            ClearSaveData();
        }
    }

    public static void ClearSaveData()
    {
        SaveData.userName = null;
        SaveData.currentLevel = 0;
        SaveData.time = new float[10];
        SaveData.rank = new string[10];
        SaveData.informationHub_version = 0;
        BackgroundMusic.currentScene = 0;
    }

    /// <summary>Loads a scene as the start does; web requests go to proxy (default: a port nothing answers on).</summary>
    public static void Start(string scene = "_MainMenu", string proxy = "http://127.0.0.1:9")
    {
        if (saveFolder == null || Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") != saveFolder) FreshSave();
        HttpClient.DefaultProxy = new WebProxy(proxy);
        Engine.Reset();
        Engine.Out = output = new StringWriter();
        Scenes.Register();
        Engine.Load(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) GameConsole.Command(command);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    public static bool Interactable(string name) => Find(name).GetComponent<Button>().interactable;
}
