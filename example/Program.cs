/*
 * Drives the game from text commands, one per line, and prints what the player would see. Run
 * registers the scenes and loads build index 0. Each loop prints any scene change, stops once the
 * game has asked to quit, then runs the next input line through Execute. Execute parses the line
 * and acts on the engine host, Rewired players or the key queue. Show reads live objects and, for
 * the menu navigator, private fields through reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// The console host: loads the intro, then runs one command a line from standard input. An axis is
// held until changed; `press` runs the two frames a press takes (down, then up); `key` presses a
// key for the next frame.
public static class Program
{
    const string Usage = "usage: wait SECONDS | axis PLAYER Horizontal|Vertical VALUE | press PLAYER Push | key KEY | show";

    public static int Main()
    {
        return Run(Console.In, Console.Out);
    }

    // A whole session; tests may call it after EngineHost.Reset().
    public static int Run(TextReader input, TextWriter output)
    {
        // Register adds the prefabs and the three scene builders, so it has to run before any
        // scene is loaded.
        Scenes.Register();
        EngineHost.LoadScene(0);
        // scene starts as null, so the first pass announces the scene that LoadScene(0) loaded,
        // provided its name is not null.
        string scene = null, line;
        while (true)
        {
            if (EngineHost.SceneName != scene)
            {
                scene = EngineHost.SceneName;
                output.WriteLine("-- scene loaded: " + scene);
            }
            // The quit check sits after the scene check and before the read, so a quit caused by
            // the previous command ends the session without consuming more input.
            if (EngineHost.QuitRequested)
            {
                output.WriteLine("The game quit.");
                return 0;
            }
            if ((line = input.ReadLine()) == null)
            {
                return 0;
            }
            // A rejected line only prints the usage, and the session goes on.
            if (!Execute(line, output))
            {
                output.WriteLine(Usage);
            }
        }
    }

    static bool Execute(string line, TextWriter output)
    {
        // RemoveEmptyEntries lets repeated spaces pass, so "wait  1" still has two words. Blank
        // lines and lines starting with # count as handled.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float value;
        int player = -1;
        KeyCode key;
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return true;
        }
        // Word count, argument parsing and range checks share one condition, so any malformed
        // argument falls through to the final else and returns false.
        if (w[0] == "wait" && w.Length == 2 && Number(w[1], out value) && value >= 0)
        {
            EngineHost.Run(value);
        }
        else if (w[0] == "axis" && w.Length == 4 && Player(w[1], out player) && (w[2] == "Horizontal" || w[2] == "Vertical")
            && Number(w[3], out value))
        {
            Rewired.ReInput.players.GetPlayer(player).SetAxis(w[2], value);
        }
        else if (w[0] == "press" && w.Length == 3 && Player(w[1], out player) && w[2] == "Push")
        {
            Rewired.ReInput.players.GetPlayer(player).PressButton("Push");
            // Two fixed steps, 2 × 0.02 = 0.04 s of engine time with the stub clock.
            EngineHost.Run(2 * Time.fixedDeltaTime);
        }
        else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], true, out key) && Enum.IsDefined(key))
        {
            EngineHost.PressKey(key);
        }
        else if (w[0] == "show" && w.Length == 1)
        {
            foreach (string shown in Show())
            {
                output.WriteLine("  " + shown);
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    static bool Number(string text, out float value)
    {
        // Invariant culture makes "0.5" parse as one half on any machine's locale.
        // NumberStyles.Float allows a sign and an exponent, as in "-1e-1".
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static bool Player(string text, out int player)
    {
        // Only non-negative numbers pass; there is no upper bound here.
        return int.TryParse(text, out player) && player >= 0;
    }

    // What the screen would show, one short line each.
    public static List<string> Show()
    {
        // The first line is always scene and time, with time to two decimals, e.g. "time 1.20 s".
        List<string> lines = new List<string> { "scene " + EngineHost.SceneName + ", time " + F(Time.time, "F2") + " s" };
        PlayVid intro = Object.FindObjectOfType<PlayVid>();
        if (intro)
        {
            lines.Add("logo " + (intro.logo.gameObject.activeSelf ? "shown" : "hidden"));
        }
        menuNavigator navigator = Object.FindObjectOfType<menuNavigator>();
        if (navigator)
        {
            // Both are non-public instance fields read by name. A renamed field makes GetField
            // return null, and GetValue then throws.
            var buttons = Private<List<List<NavHelper>>>(navigator, "buttons");
            var index = Private<List<int>>(navigator, "CurrentIndex");
            // The null check covers a navigator whose button list has not been filled yet.
            // index[p] is the row that player's arrow is on.
            for (int p = 0; buttons != null && p < buttons.Count; p++)
            {
                lines.Add("P" + p + " arrow on " + buttons[p][index[p]].name);
            }
        }
        foreach (ClothesController c in Object.FindObjectsOfType<ClothesController>())
        {
            // Shows the four clothing indices, then the sprite names in hat, face, body, legs
            // order, with "-" for a renderer that has no sprite.
            lines.Add(c.name + ": hat " + c.HatNumber + " face " + c.FaceNumber + " body " + c.BodyNumber + " legs " + c.LegNumber
                + " (" + string.Join(", ", new[] { c.hat, c.face, c.body, c.legs }.Select(r => r.sprite ? r.sprite.name : "-")) + ")");
        }
        foreach (ScoreDisplayControl s in Object.FindObjectsOfType<ScoreDisplayControl>())
        {
            lines.Add("P" + s.playerNum + " score " + s.scoreNum.text);
        }
        if (LocalManger.LM)
        {
            lines.Add("time left " + F(LocalManger.LM.TimeLeft, "F1") + " s");
        }
        // Sorting by playerNumber lists P0 before P1 whatever order the search returns.
        foreach (TopDownCharControl p in Object.FindObjectsOfType<TopDownCharControl>().OrderBy(t => t.playerNumber))
        {
            Animator animator = p.GetComponentInChildren<Animator>();
            // An unrotated transform (quaternion y = 0) reads as left; a 180° turn about y (y = 1)
            // reads as right. Moving comes from the first Animator found in the children.
            lines.Add(p.name + " at " + At(p.transform.position) + " facing " + (p.transform.rotation.y != 0 ? "right" : "left")
                + (animator && animator.GetBool("Moving") ? ", moving" : ", standing"));
        }
        if (Object.FindObjectOfType<cameraControlller>())
        {
            // The view counts as split as soon as any split camera has its Camera enabled.
            bool split = Object.FindObjectsOfType<SplitCamControl>().Any(s => s.GetComponent<Camera>().enabled);
            lines.Add("camera " + (split ? "split" : "shared") + ", shared view at " + At(Camera.main.transform.position));
        }
        foreach (npc n in Object.FindObjectsOfType<npc>())
        {
            // With no current behavior the ?. yields null, so the name is left blank. F0 rounds
            // favor, e.g. 12.6 → "13".
            lines.Add(n.name + " at " + At(n.transform.position) + " " + n.CurrentBehavior?.GetType().Name
                + ", favor " + F(n.PlayerFavor.Amount, "F0"));
        }
        if (EngineHost.SceneName == "Level")
        {
            lines.Add("burning: " + Listed(Object.FindObjectsOfType<Temperature>().Where(t => t.IsOnFire).Select(t => t.name)));
        }
        // Only playing sources routed to a mixer group named "Music" are listed; Listed prints
        // "nothing" when there are none.
        lines.Add("music: " + Listed(Object.FindObjectsOfType<AudioSource>()
            .Where(a => a.isPlaying && a.outputAudioMixerGroup != null && a.outputAudioMixerGroup.name == "Music")
            .Select(a => a.clip.name)));
        return lines;
    }

    static T Private<T>(object target, string field)
    {
        // A missing field throws, and a field of another type throws InvalidCastException.
        return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    static string Listed(IEnumerable<string> items)
    {
        // The sequence is enumerated twice, once by Any and once by Join, so a lazy query runs
        // twice.
        return items.Any() ? string.Join(", ", items) : "nothing";
    }

    static string At(Vector3 v)
    {
        // z is dropped and one decimal is kept: (-3, -2, 0) prints "(-3.0, -2.0)".
        return "(" + F(v.x, "F1") + ", " + F(v.y, "F1") + ")";
    }

    static string F(float v, string format)
    {
        return v.ToString(format, CultureInfo.InvariantCulture);
    }
}
