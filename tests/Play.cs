// Opens the example's scenes and plays them as the player would, for the tests.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static Play() { Scenes.Register(); }

    // A first start: nothing saved, Home open.
    public static void Home()
    {
        PlayerPrefs.DeleteAll();
        UI_Home.showScreen = 0;
        UI_Home.currentLever_Basic = UI_Home.currentLever_Jet = 1;
        Open("Home");
    }

    // A scene opened as the program starts it.
    public static void Open(string scene)
    {
        Input.SetMouse(0, 0, false);
        Time.timeScale = 1;
        Engine.Open(scene);
    }

    // Home, the campaign's mission list, then level n (1-20) through the loading screen.
    public static string Level(int n)
    {
        Home();
        return Run("click UI_Home.Campaign", n > 10 ? "click UI_Home.Banel_Mission_Jet" : "click UI_Home.Banel_Mission_Bassic",
            "click UI_Home.LoadLevel_" + n, "wait 0.3");
    }

    public static string Run(params string[] commands)
    {
        var printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        try { foreach (var c in commands) Host.Execute(c); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    // Aims at screen pixel x y, holds the button for the power, fires and lets the shell fly.
    public static string Shoot(float x, float y, float hold, float flight = 2) =>
        Run($"press {x} {y}", $"wait {hold}", "release", $"wait {flight}");

    // Runs frames until the condition holds, for at most the given seconds.
    public static void Until(Func<bool> condition, float seconds = 3)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Frame();
        Assert.True(condition());
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static GameObject Get(string name)
    {
        foreach (var go in Engine.Objects) if (go.name == name && go.activeInHierarchy) return go;
        return null;
    }

    public static bool Shown(string name) => Get(name) != null;

    public static string Screen => Host.Show();
}
