using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as Unity would load them from the scene files, with each
/// script's public fields wired as the inspector would.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("_MainMenu", MainMenu);
        for (int n = 1; n <= 8; n++)
        {
            int level = n;
            Engine.RegisterScene("Level" + level, () => Level(level));
        }
    }

    static GameObject UI(string name, GameObject parent, bool active = true, params Type[] components)
    {
        var o = new GameObject(name, components);
        o.transform.SetParent(parent?.transform, false);
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        Text label = UI(name, parent, active, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button with an Image and a child "Text", wired to its onClick.</summary>
    static GameObject MakeButton(string name, GameObject parent, Action onClick, bool active = true)
    {
        GameObject button = UI(name, parent, active, typeof(Image), typeof(Button));
        Label("Text", button, name);
        button.GetComponent<Button>().onClick.AddListener(onClick);
        return button;
    }
}
