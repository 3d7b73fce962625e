using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start does and plays the player's commands through it.</summary>
static class Play
{
    static StringWriter log;

    /// <summary>Boots to the level's StartPanel on that channel; before runs ahead of the boot.</summary>
    public static string Start(string channel = "", bool keepPrefs = false, Action before = null)
    {
        Engine.Reset();
        if (!keepPrefs) PlayerPrefs.DeleteAll();
        TJApp.channel = channel;
        TJAds.noFill = false;
        TJIap.owned.Clear();
        typeof(PushIconPanel).GetField("HasShowPushAd", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        before?.Invoke();
        Console.SetOut(log = new StringWriter());
        Program.Boot();
        return Checked(0);
    }

    /// <summary>Runs the commands and gives what they printed.</summary>
    public static string Do(params string[] commands)
    {
        int from = log.GetStringBuilder().Length;
        foreach (string command in commands) Program.Command(command);
        return Checked(from);
    }

    static string Checked(int from)
    {
        string output = log.ToString().Substring(from);
        Assert.DoesNotContain("Error", output);
        Assert.DoesNotContain("is not shown", output);
        return output;
    }

    public static bool Shown(string name) => Program.Visible(GameObject.Find(name));
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static int Coins => GameDataManage.GoldCoin;
}
