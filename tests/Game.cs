using System;
using System.IO;
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using CompleteProject;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes for the tests: the engine is static, so each test starts from a fresh
/// scene and fresh saved values.
/// </summary>
public static class Game
{
    static Game() => Scenes.Register();

    /// <summary>A new player: no saved values but the ones given, then the scene and its first frame.</summary>
    public static void Load(string scene = "level", params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach ((string key, int value) in prefs)
            PlayerPrefs.SetInt(key, value);
        Restart(scene);
    }

    /// <summary>The game started again with the values saved so far, on a machine in that language.</summary>
    public static void Restart(string scene = "level", SystemLanguage language = SystemLanguage.English)
    {
        EngineLoop.Reset();
        NotificationManager.CancelAll();
        typeof(NotificationScript).GetField("exist", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        KittenStatsScript.no_sleep = false;
        Purchaser.m_StoreController = null;
        Application.systemLanguage = language;
        Application.LoadLevel(scene);
        EngineLoop.Frame(EngineLoop.FrameTime);
    }

    public static void Wait(float seconds) => EngineLoop.Run(seconds);

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static bool IsOpen(string panel) => GameObject.Find(panel).transform.localScale.x > 0;

    public static GameSettingsScript Settings => Get<GameSettingsScript>("_GameSettings");

    public static PanelBotScript Bot => Get<PanelBotScript>("Panel_bot");

    public static KittenControllerScript Kitten => GameSettingsScript.first_kitten;

    /// <summary>What the game prints while the action runs (ad events, opened addresses, loaded scenes).</summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
