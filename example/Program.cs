using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scenes, loads scene 0 and plays it from commands, one a line:
/// press CONTROL [X Y], release CONTROL, click OBJECT, mouse X Y, wait SECONDS.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "platformer");
        Directory.CreateDirectory(Application.persistentDataPath);
        Start();
        Console.WriteLine(Status());
        string line;
        // HasQuit is tested before reading, so a quit ends the loop at once.
        while (!EngineLoop.HasQuit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
        EngineLoop.Shutdown();
    }

    /// <summary>A fresh engine in the menu scene.</summary>
    public static void Start()
    {
        EngineLoop.Reset();
        // Scenes are added only once, so a second Start reuses them.
        if (SceneManager.sceneCountInBuildSettings == 0) Scenes.Register();
        SceneManager.LoadScene(0);
        EngineLoop.Frame();
    }

    /// <summary>Carries out one command and answers with the status line, or with what is wrong with it.</summary>
    public static string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the command becomes a number, the first included, so n.Length counts
        // the arguments and a control or object name sits in n[0] as NaN.
        float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        string command = w.Length > 0 ? w[0] : "";
        // A NaN in either coordinate makes the sum NaN, so one test rejects both; without X Y the
        // press sends (1, 0), which counts as pressed.
        if (command == "press" && (n.Length == 1 || (n.Length == 3 && !float.IsNaN(n[1] + n[2]))))
            InputSystem.Press(w[1], n.Length == 3 ? new Vector2(n[1], n[2]) : new Vector2(1, 0));
        else if (command == "release" && n.Length == 1)
            InputSystem.Release(w[1]);
        else if (command == "click" && w.Length > 1)
        {
            // Rejoined with single spaces, so a name may hold spaces but never two in a row.
            string name = string.Join(" ", w.Skip(1));
            GameObject target = GameObject.Find(name);
            if (target == null) return "no object named '" + name + "' is shown";
            if (!EventSystem.Click(target)) return "'" + name + "' does nothing when clicked";
        }
        else if (command == "mouse" && n.Length == 2 && !float.IsNaN(n[0] + n[1]))
            Input.Click(new Vector3(n[0], n[1], 0));
        else if (command == "wait" && n.Length == 1 && n[0] >= 0)
        {
            EngineLoop.Run(n[0]);
            return Status();
        }
        else
            return "cannot read '" + line + "': press CONTROL [X Y] | release CONTROL | click OBJECT | mouse X Y | wait SECONDS";
        // Every command but wait advances exactly one frame before the status.
        EngineLoop.Frame();
        return Status();
    }

    static string Shown(string name) => GameObject.Find(name) != null ? name : null;

    public static string Status()
    {
        GameObject player = GameObject.Find("Player");
        string menus = string.Join(",", new[] { "PauseMenu", "ControlsMenu", "Fireworks", "MenuUI(Clone)" }.Select(Shown).Where(s => s != null));
        string text(string name) => GameObject.Find(name)?.GetComponent<Text>().text.Replace("\n", " | ") ?? "";
        string status = "scene=" + SceneManager.GetActiveScene().name + " timeScale=" + Time.timeScale;
        if (player != null)
            status += " map=" + player.GetComponent<PlayerInput>().currentActionMap + " position=" + player.transform.position
                + " up=" + player.transform.up + " grounded=" + player.GetComponent<ChanginRigidBody>().isGrounded;
        return status + " menus=[" + menus + "] message=\"" + text("MessageText") + "\" label=\"" + text("DieCountLabel") + "\"";
    }
}
