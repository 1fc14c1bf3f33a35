// The start: does Unity's part for the game. It lays out the scenes in code, with the values an
// inspector would give, and runs frames of the Unity stand-in from typed input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Registers a builder per scene, so each load makes fresh objects; the four menu scenes share
    /// a single "Buttons" object, and Play wires the camera into the player and the label into the
    /// counter. Loading MainMenu last clears anything already in the engine.
    /// </summary>
    public static void LayOut(bool computer)
    {
        foreach (var menu in new[] { "MainMenu", "Credits", "Ending", "GameOver" })
            SceneManager.scenes[menu] = () => new GameObject("Buttons", new Scene_Management());
        SceneManager.scenes["Play"] = () =>
        {
            var camera = new Camera();
            new GameObject("Player", new PlayerMove { Camera = camera, iscomputer = computer }, camera, new Collider());
            // Thirteen papers in a line ahead of the start: z = 3 + 2i gives 3, 5, ..., 27 for i =
            // 0..12.
            for (int i = 0; i < 13; i++)
                new GameObject("Paper", new Paper(), new Rotate_Paper(), new Collider()).transform.position = new Vector3(0, 0, 3 + 2 * i);
            new GameObject("Enemy", new EnemyMove(), new NavMeshAgent { speed = 3.5f }, new Collider()).transform.position = new Vector3(0, 0, -15);
            var label = new Text();
            new GameObject("Label", label, new Count_Paper { dddd = label });
        };
        SceneManager.LoadScene("MainMenu");
    }

    // Runs one line of input: `click NAME`, or `FRAMES TOKEN...`; false when it can't be read.
    public static bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            // DeclaredOnly limits click names to public instance methods written on
            // Scene_Management itself, so inherited members can't be clicked; the match is
            // case-sensitive.
            var button = typeof(Scene_Management).GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // Only menu scenes have a Buttons object; in Play this is null and the click line is
            // rejected.
            var buttons = GameObject.Find("Buttons")?.GetComponent<Scene_Management>();
            if (button == null || buttons == null)
                return false;
            button.Invoke(buttons, null);
            return true;
        }
        if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 0)
            return false;
        var held = new HashSet<KeyCode>();
        // Axes default to zero on every line, while the mouse position starts from its last value,
        // so a line without @ keeps the pointer where it was.
        float x = 0, y = 0;
        var at = Input.mousePosition;
        foreach (var word in words.Skip(1))
        {
            // Split early for the @X,Y case: "@120,100" gives ["120", "100"]; the result is
            // ignored for other tokens.
            var xy = word[1..].Split(',');
            // IsDefined rejects numeric tokens such as "42" that TryParse turns into an unlisted
            // KeyCode value.
            if (Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key))
                held.Add(key);
            else if (!(word.StartsWith("MouseX=") && Number(word[7..], out x)
                || word.StartsWith("MouseY=") && Number(word[7..], out y)
                || word[0] == '@' && xy.Length == 2 && Number(xy[0], out at.x) && Number(xy[1], out at.y)))
                return false;
        }
        (Input.held, Input.mouseX, Input.mouseY, Input.mousePosition) = (held, x, y, at);
        // Input was written only once every token was read, so a rejected line changes no input;
        // every frame here sees the same keys and axes.
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        return true;
    }

    /// <summary>
    /// Invariant culture keeps "0.5" a half whatever the machine's locale.
    /// </summary>
    static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static void Main(string[] args)
    {
        LayOut(args.Contains("computer"));
        string line;
        // quitting is tested before each read, so a quit click ends the loop at once.
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            if (!Run(line))
                Console.WriteLine("can't read: " + line);
            else if (GameObject.Find("Player") is GameObject player)
            {
                // Enemy and Label are not null-checked; the Play layout creates them alongside
                // Player.
                var enemy = GameObject.Find("Enemy");
                Console.WriteLine($"{SceneManager.loaded} player {player.transform.position} {player.transform.eulerAngles} "
                    + $"label {GameObject.Find("Label").GetComponent<Text>().text} enemy {enemy.transform.position} speed {enemy.GetComponent<NavMeshAgent>().speed}");
            }
            else
                Console.WriteLine(SceneManager.loaded);
        }
    }
}
