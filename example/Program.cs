// The start: does Unity's part for the game. It keeps PlayerPrefs in playerprefs.txt, loads the boot scene,
// then reads the player's commands from standard input, one a line; each runs one frame at least.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        PlayerPrefs.UseFile("playerprefs.txt");
        Boot();
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) Command(line);
    }

    /// <summary>Loads the boot scene, whose Main loads the level scene.</summary>
    public static void Boot()
    {
        SceneManager.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene("Boot");
        Engine.Run(0.05f);
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', 3);
        switch (words[0])
        {
            case "click": Click(words[1]); break;
            case "type": Shown(words[1])?.GetComponent<InputField>().text = words.Length > 2 ? words[2] : ""; break;
            case "press": Input.SetPointer(true, Number(words[1]), Number(words[2])); break;
            case "release": Input.SetPointer(false, 0, 0); break;
            case "drag": string[] at = words[2].Split(' '); Drag(words[1], Number(at[0]), at.Length > 1 ? Number(at[1]) : 0); break;
            case "wait": Engine.Run(Number(words[1])); break;
            case "show": Show(); break;
            default: Console.WriteLine("commands: click NAME, type NAME TEXT, press X Y, release, drag NAME POS [SPEED], wait SECONDS, show, quit"); break;
        }
        Engine.Run(0);
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>Active, and not a graphic switched off.</summary>
    public static bool Visible(GameObject go) => go != null && go.activeInHierarchy && !(go.GetComponent<Graphic>() is Graphic graphic && !graphic.enabled);

    static GameObject Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        if (!Visible(go))
        {
            Console.WriteLine(name + " is not shown");
            return null;
        }
        return go;
    }

    /// <summary>The event system selects it, then its button fires, or its click handler is clicked.</summary>
    static void Click(string name)
    {
        GameObject go = Shown(name);
        if (go == null) return;
        EventSystem.current.currentSelectedGameObject = go;
        if (go.GetComponent<Button>() is Button button) button.onClick.Invoke();
        else go.GetComponent<IPointerClickHandler>()?.OnPointerClick(new PointerEventData());
    }

    /// <summary>Pointer down on a scroll list, moved to that normalized position, and let go at that speed.</summary>
    static void Drag(string name, float position, float speed)
    {
        GameObject go = Shown(name);
        if (go == null) return;
        go.GetComponent<mScrollRect>().PointDown();
        go.GetComponent<ScrollRect>().horizontalNormalizedPosition = position;
        Engine.Run(0);
        go.GetComponent<ScrollRect>().velocity = new Vector2(speed, 0);
        go.GetComponent<mScrollRect>().PointUp();
    }

    static void Show()
    {
        GameObject canvas = GameObject.Find("Canvas");
        for (int i = 0; canvas != null && i < canvas.transform.childCount; i++)
        {
            Transform panel = canvas.transform.GetChild(i);
            if (panel.gameObject.activeSelf) Console.WriteLine(panel.name + ": " + string.Join(" ", Describe(panel)));
        }
        Console.WriteLine("coins " + GameDataManage.GoldCoin + ", level " + (GameManager.GetCurLevel() + 1) + ", scene " + SceneManager.GetActiveScene().name);
    }

    /// <summary>The shown children: a text with its text, a field with its text in brackets, others by name.</summary>
    static IEnumerable<string> Describe(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject go = parent.GetChild(i).gameObject;
            if (!Visible(go)) continue;
            if (go.GetComponent<Text>() is Text text) yield return go.name + "=\"" + text.text + "\"";
            else if (go.GetComponent<InputField>() is InputField field) yield return go.name + "=[" + field.text + "]";
            else yield return go.name;
            foreach (string child in Describe(go.transform)) yield return child;
        }
    }
}
