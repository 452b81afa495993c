/*
 * Drives the game from text: Main hooks scene building, loads the game scene and runs one frame,
 * then reads lines until input ends or the application quits. Each line goes to Run, which turns
 * it into key, mouse, pointer or message input and advances frames as needed. After every command,
 * even a failed one, each TextMeshProUGUI whose text changed is printed. The static quit flag ends
 * both the read loop and any frame run in progress.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: what the Unity player does. It loads the "game" scene, runs frames of 0.02 s and
/// passes on the player's input, one command a line from standard input.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per frame; wait divides its argument by this, so "wait 1" runs 50 frames and "wait
    /// 0.5" runs 25.
    /// </summary>
    const float Frame = 0.02f;
    static bool quit;
    /// <summary>
    /// Last text printed for each text component, so each component is reported only when it
    /// changes.
    /// </summary>
    static readonly Dictionary<TextMeshProUGUI, string> shown = new Dictionary<TextMeshProUGUI, string>();

    public static void Main()
    {
        // CreateDirectory does nothing when the folder already exists.
        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Documents"));
        // Quitting stops the loop after the current command, and Frames stops early too.
        Application.quitting += () => quit = true;
        // Hook must come before LoadScene, or the game scene's objects would not be built when it
        // loads.
        Scenes.Hook();
        SceneManager.LoadScene("game");
        Engine.RunFrame(Frame);

        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // Only non-blank lines are echoed.
            Console.WriteLine("> " + line);
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is KeyNotFoundException || e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                // These cover an unknown object name (Find), a missing word, a bad number and an
                // unknown key name; any other exception ends Main.
                Console.WriteLine("cannot: " + e.Message);
            }
            foreach (TextMeshProUGUI text in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
            {
                // A text first seen empty has not changed.
                if (shown.TryGetValue(text, out string before) ? before != text.text : text.text != "")
                {
                    shown[text] = text.text;
                    Console.WriteLine(text.name + " reads: " + text.text);
                }
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Rounds to whole frames; for example "wait 0.5" gives 0.5 / 0.02 = 25 frames.
                Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame));
                break;
            case "press":
                // The key is down for exactly one frame, then up for one, so GetKey and key-down
                // checks each see it once.
                Input.SetKey(Key(words[1]), true);
                Frames(1);
                Input.SetKey(Key(words[1]), false);
                Frames(1);
                break;
            case "hold":
            case "release":
                // No frame runs here; the key stays set through later commands until "release".
                Input.SetKey(Key(words[1]), words[0] == "hold");
                break;
            case "click":
                // The mouse goes to the object's transform position, then the button is down for
                // one frame and up for one.
                Input.mousePosition = Scenes.Find(words[1]).transform.position;
                Input.SetMouseButton(true);
                Frames(1);
                Input.SetMouseButton(false);
                Frames(1);
                break;
            case "pointer":
                EventTrigger trigger = Scenes.Find(words[1]).GetComponent<EventTrigger>();
                // Any third word other than enter or exit counts as down; a missing third word is
                // caught in Main.
                if (words[2] == "enter")
                    trigger.OnPointerEnter(new PointerEventData());
                else if (words[2] == "exit")
                    trigger.OnPointerExit(new PointerEventData());
                else
                    trigger.OnPointerDown(new PointerEventData());
                break;
            case "send":
                // With no fourth word the method gets a null argument.
                object value = words.Length > 3 ? float.Parse(words[3], CultureInfo.InvariantCulture) : null;
                Scenes.Find(words[1]).SendMessage(words[2], value);
                break;
            case "show":
                Scenes.Find(words[1]).SetActive(true);
                break;
            default:
                Console.WriteLine("commands: wait SECONDS, press KEY, hold KEY, release KEY, click OBJECT, pointer OBJECT enter|exit|down, send OBJECT METHOD [NUMBER], show OBJECT");
                break;
        }
    }

    /// <summary>
    /// Case-insensitive, so "d" and "D" both give KeyCode.D.
    /// </summary>
    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);

    static void Frames(int count)
    {
        for (int i = 0; i < count && !quit; i++)
        {
            Engine.RunFrame(Frame);
        }
    }
}
