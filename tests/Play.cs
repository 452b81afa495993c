using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the game as the example host does: the scene from Scenes, frames of 0.02 s, the
/// player's input, and what the stand-in writes, kept in Log. HOME is a new temporary folder.
/// </summary>
public static class Play
{
    public static StringWriter Log;

    static string home;

    public static void Load(string scene = "game")
    {
        if (home != null)
        {
            Directory.Delete(home, true);
        }
        home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(home, "Documents"));
        Environment.SetEnvironmentVariable("HOME", home);
        Engine.Reset();
        Engine.Output = Log = new StringWriter();
        Scenes.Hook();
        Reload(scene);
    }

    public static void Reload(string scene = "game")
    {
        SceneManager.LoadScene(scene);
        Run(0.04f);
    }

    /// <summary>A first run, with the tutorial closed and the player free.</summary>
    public static void Game()
    {
        Load();
        Run(0.5f);
        Press(KeyCode.Escape);
        Run(0.1f);
    }

    public static string SavePath => Path.Combine(home, "Documents", "SaveData.xml");

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
        {
            Engine.RunFrame(0.02f);
        }
    }

    public static GameObject Find(string name) => Scenes.Find(name);

    public static T Get<T>(string name) => Scenes.Find(name).GetComponent<T>();

    public static GameManager GM => Get<GameManager>("GameManager");

    public static Inventory Bar => Get<Inventory>("Inventory");

    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Run(0.02f);
        Input.SetKey(key, false);
        Run(0.02f);
    }

    /// <summary>Holds the button on the object for the given time, then lets it go.</summary>
    public static void Click(string name, float seconds = 0.02f)
    {
        Input.mousePosition = Find(name).transform.position;
        Input.SetMouseButton(true);
        Run(seconds);
        Input.SetMouseButton(false);
        Run(0.02f);
    }

    public static void Pointer(string name) => Get<EventTrigger>(name).OnPointerDown(new PointerEventData());

    public static void Send(string name, string method) => Find(name).SendMessage(method);

    public static void WalkTo(float x)
    {
        Transform player = Find("Player").transform;
        KeyCode key = x > player.position.x ? KeyCode.D : KeyCode.A;
        Input.SetKey(key, true);
        for (int i = 0; i < 1500 && (key == KeyCode.D ? player.position.x < x - 0.02f : player.position.x > x + 0.02f); i++)
        {
            Engine.RunFrame(0.02f);
        }
        Input.SetKey(key, false);
        Run(0.04f);
    }

    /// <summary>Takes an item out of the fridge (Lighter, Blue liquid) or the bathroom cabinet
    /// (Key, Vital acid) into the inventory.</summary>
    public static void Take(string storage, int slot)
    {
        bool fridge = storage == "Fridge";
        WalkTo(fridge ? -0.2f : -1.7f);
        Click(storage);
        Send(storage, "OpenInventory");
        Pointer((fridge ? "FridgeUI" : "BathroomUI") + "/Slot" + slot);
    }
}
