/*
 * Turns one text command per call into engine actions: loading a scene and flushing it at once,
 * running frames for a span of seconds, feeding a key or a vertical swipe through Input with a
 * frame each, calling a button's click listeners, sending OnMouseDown, or printing an object or
 * the PlayerPrefs lines. Show builds a readout from each component's public instance fields, and
 * Value shortens dictionaries, collections and Unity objects within it.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of Unity: the typed commands that load scenes, run frames, give input and look
/// at objects.
/// </summary>
public static class Host
{
    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string line)
    {
        // A count of 2 keeps everything after the first space as one argument, so object names
        // that contain spaces stay whole.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "", arg = words.Length > 1 ? words[1] : "";
        // Looked up once for every command; only click, tap and show use the result.
        var target = GameObject.Find(arg);
        switch (command)
        {
            case "quit":
                return false;
            case "scene":
                SceneManager.LoadScene(arg);
                SceneManager.Flush();
                break;
            case "wait":
                // Seconds become whole frames of Engine.step: "wait 1" with a step of 0.02 rounds
                // to 50 frames, and a value under half a step runs none.
                for (int i = (int)Math.Round(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Engine.step); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "press":
                // Engine.Frame clears the held names at its end, so a press lasts exactly one
                // frame.
                Input.held.Add(arg);
                Engine.Frame();
                break;
            case "swipe":
                // A swipe takes two frames: a Began touch at (640, 360), then an Ended touch DY
                // pixels higher, because Engine.Frame empties Input.touches after each frame;
                // SwipeScreen reads the difference.
                Input.touches = new[] { new Touch { position = new Vector2(640, 360), phase = TouchPhase.Began } };
                Engine.Frame();
                Input.touches = new[] { new Touch { position = new Vector2(640, 360 + float.Parse(arg)), phase = TouchPhase.Ended } };
                Engine.Frame();
                break;
            case "click":
                var button = target?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("no active button named " + arg);
                }
                else if (!button.interactable)
                {
                    Console.WriteLine(arg + " is not interactable");
                }
                else
                {
                    // The listeners run at once, outside any frame.
                    button.onClick.Invoke();
                }
                break;
            case "tap":
                if (target == null)
                {
                    Console.WriteLine("no active object named " + arg);
                }
                else
                {
                    Engine.SendAll(target, "OnMouseDown");
                }
                break;
            case "show":
                Console.WriteLine(target == null ? "no active object named " + arg : Show(target));
                break;
            case "prefs":
                Console.WriteLine(string.Join("\n", PlayerPrefs.Lines()));
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: scene NAME, wait S, press NAME, swipe DY, click NAME, tap NAME, show NAME, prefs, quit");
                break;
        }
        return true;
    }

    /// <summary>The object's position and the public fields of each of its components.</summary>
    public static string Show(GameObject target)
    {
        var text = target.name + " at " + target.transform.position;
        foreach (var c in target.GetComponents())
        {
            // Disabled behaviours are still listed, with a mark.
            text += "\n  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "") + ":";
            // Fields named name are left out of the readout.
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.Name != "name"))
            {
                text += " " + f.Name + "=" + Value(f.GetValue(c));
            }
        }
        // GUI.labels holds what the last frame's OnGUI calls wrote, since Engine.Frame clears it
        // just before OnGUI.
        if (target.GetComponent<FPS>() != null)
        {
            text += "\n  GUI: " + string.Join(" | ", GUI.labels);
        }
        return text;
    }

    static string Value(object v)
    {
        // Dictionaries are also collections, so they are checked first and print every pair; any
        // other collection prints only its count, such as [40] for a list of 40 prefabs.
        if (v is IDictionary d)
        {
            return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ":" + d[k])) + "}";
        }
        if (v is ICollection list)
        {
            return "[" + list.Count + "]";
        }
        return v == null ? "null" : v is Component c ? c.gameObject.name : v is UnityEngine.Object o ? o.name : v.ToString();
    }
}
