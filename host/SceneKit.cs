using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small builders for the scene code: objects, children, lists, placeholders and prefabs.
/// </summary>
public static class SceneKit
{
    /// <summary>A new object under parent (a scene root when parent is null); roots start inactive.</summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent == null || !active)
        {
            go.SetActive(false);
        }
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static T Obj<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>n children named name0.., each with a T.</summary>
    public static List<T> Many<T>(string name, Transform parent, int n) where T : Component
    {
        return List(n, i => Obj<T>(name + i, parent));
    }

    /// <summary>Buttons that each hold a child of type T (an icon or a label), as the callers expect.</summary>
    public static List<Button> Buttons<T>(string name, Transform parent, int n) where T : Component
    {
        List<Button> list = Many<Button>(name, parent, n);
        foreach (Button b in list)
        {
            Obj<T>("Child", b.transform);
        }
        return list;
    }

    public static Sprite Sprite(int width = 64, int height = 64)
    {
        Texture2D tex = new Texture2D(width, height);
        return UnityEngine.Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
    }

    public static List<Sprite> Sprites(int n)
    {
        return List(n, i => Sprite());
    }

    public static List<T> List<T>(int n, Func<int, T> make)
    {
        List<T> list = new List<T>();
        for (int i = 0; i < n; i++)
        {
            list.Add(make(i));
        }
        return list;
    }

    /// <summary>
    /// A prefab asset: the tree is built inactive (no lifecycle while building), marked as a prefab
    /// and left active, so instances start active as in the editor.
    /// </summary>
    public static GameObject Prefab(string name, Action<GameObject> build, string tag = null)
    {
        GameObject go = new GameObject(name);
        Engine.MakePrefab(go);
        if (tag != null)
        {
            go.tag = tag;
        }
        build(go);
        return go;
    }

    /// <summary>A button whose inspector onClick calls the handler.</summary>
    public static Button Click(string name, Transform parent, UnityAction call)
    {
        return On(Obj<Button>(name, parent), call);
    }

    public static Button On(Button button, UnityAction call)
    {
        button.onClick.AddPersistentListener(call);
        return button;
    }

    /// <summary>A grid view under parent whose row template carries T.</summary>
    public static GridView Grid<T>(Transform parent) where T : Component
    {
        GridView grid = Obj<GridView>("Grid", parent);
        grid.itemTemplate.name = "Row";
        grid.itemTemplate.AddComponent<T>();
        return grid;
    }

    /// <summary>A UI button always carries its Image (Button.image); blank buttons get one here.</summary>
    public static void ButtonImages(IEnumerable<GameObject> roots)
    {
        List<Button> buttons = new List<Button>();
        foreach (GameObject go in roots)
        {
            go.GetComponentsInChildren<Button>(true, buttons);
            foreach (Button b in buttons)
            {
                if (b.image == null)
                {
                    b.gameObject.AddComponent<Image>();
                }
            }
        }
    }

    /// <summary>Activates the roots one after another: Awake/OnEnable of each run before the next.</summary>
    public static void Boot(IEnumerable<GameObject> roots)
    {
        foreach (GameObject go in roots)
        {
            go.SetActive(true);
        }
    }
}
