/*
 * Boots a scene in a hosted engine and reports what it shows. Game.Start resets the engine from a
 * prefs file, puts every writable static field of the game back to its first-start value, then
 * activates the chosen scene's roots through SceneKit.Boot. Program.Main takes an optional run
 * time in seconds (default 3) and scene name (default "main"), and exits with code 2 when Start
 * throws an ArgumentException. Otherwise it runs the engine for that time and quits. For the main
 * scene it then prints the open window, active popups, currency texts and lit badges.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts a scene the way the engine would: fresh engine state, the scene's objects, boot order.
/// Tests call the same methods.
/// </summary>
public static class Game
{
    public static void Start(string prefsFile, string scene = "main")
    {
        Engine.Reset(prefsFile);
        RestartStatics();
        switch (scene)
        {
            case "main":
                SceneKit.Boot(MainScene.Build());
                break;
            case "test":
                SceneKit.Boot(TestScenes.BuildTest());
                break;
            case "testmove":
                SceneKit.Boot(TestScenes.BuildTestMove());
                break;
            default:
                throw new ArgumentException("unknown scene: " + scene);
        }
    }

    /// <summary>
    /// Snapshot of each writable static field in the game's assembly. It is null until the first
    /// RestartStatics call, which fills it; later calls reuse it.
    /// </summary>
    static Dictionary<FieldInfo, object> initialStatics;

    /// <summary>
    /// A new process starts with fresh statics; so does every start here: the game's static fields
    /// get back the values they had before the first start (the game keeps no static collections).
    /// </summary>
    static void RestartStatics()
    {
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(GameDefine).Assembly.GetTypes())
            {
                // Static fields of an open generic type cannot be read, so GetValue on them would
                // throw.
                if (type.ContainsGenericParameters)
                {
                    continue;
                }
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Constants and readonly statics are left out, because SetValue cannot write
                    // them back later.
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        initialStatics[field] = field.GetValue(null);
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pair in initialStatics)
        {
            // The stored reference is assigned back as is, so an object that was changed in place
            // stays changed.
            pair.Key.SetValue(null, pair.Value);
        }
    }

    static string OpenWindow()
    {
        string name = WindowManager.GetOpeningWindowName();
        // An empty name is reported as "none"; any other name is followed by the opening window's
        // string form in parentheses.
        return name == string.Empty ? "none" : name + " (" + WindowManager.GetOpeningWindow() + ")";
    }

    public static List<PopupName> OpenPopups()
    {
        List<PopupName> list = new List<PopupName>();
        foreach (PopupStruct popup in PopupManager.instance.listPopup)
        {
            // A popup that is enabled itself but sits under an inactive parent is not counted.
            if (popup.popupObj.activeInHierarchy)
            {
                list.Add(popup.popup);
            }
        }
        return list;
    }

    /// <summary>Names of the MenuControl badge images that are switched on.</summary>
    public static List<string> Badges()
    {
        List<string> list = new List<string>();
        // GetFields() without flags returns only public fields. Fields that are not Image give
        // null from the cast and are skipped.
        foreach (FieldInfo field in typeof(MenuControl).GetFields())
        {
            Image image = field.GetValue(MenuControl.instance) as Image;
            // This checks activeSelf, so a badge switched on under a hidden parent still counts.
            if (image != null && image.gameObject.activeSelf)
            {
                list.Add(field.Name);
            }
        }
        return list;
    }

    public static string Report()
    {
        TopBarControl bar = TopBarControl.instance;
        // The coin, crystal and badge parts show "-" when their singleton is null, so Badges is
        // only called once MenuControl.instance exists.
        return "window: " + OpenWindow()
            + "\npopups: " + string.Join(", ", OpenPopups())
            + "\ncoins: " + (bar == null ? "-" : bar.tCoin.text) + "  crystals: " + (bar == null ? "-" : bar.tCrystal.text)
            + "\nbadges: " + (MenuControl.instance == null ? "-" : string.Join(", ", Badges()));
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        // Parsing with the invariant culture makes "2.5" mean two and a half seconds under any
        // system locale.
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 3f;
        string scene = args.Length > 1 ? args[1] : "main";
        try
        {
            Game.Start(Path.Combine(Directory.GetCurrentDirectory(), "host.prefs"), scene);
        }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            Environment.Exit(2);
        }
        Engine.Run(seconds);
        Engine.Quit();
        if (scene == "main")
        {
            Console.WriteLine(Game.Report());
        }
    }
}
