// The host's part: plays the scene from the player's commands, one a line on standard input.
using System;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    /// <summary>
    /// Builds the scene first, because Do looks names up in Scene.objects, then runs each line
    /// until ReadLine returns null at the end of input.
    /// </summary>
    static void Main()
    {
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    /// <summary>
    /// Parses with the invariant culture, so "0.5" reads the same under any system locale; a
    /// malformed number throws, and Do's catch reports it.
    /// </summary>
    static float Number(string text) => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// One command, as the player's touch, the level menu or the gun shop would give it.
    /// </summary>
    public static void Do(string line)
    {
        // Runs of spaces make no empty words, so a blank line has zero words and returns, just
        // like a line that starts with '#'.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return;
        }
        // An object's name may hold spaces ("Main Camera"): the longest one named takes the words.
        string name = string.Join(" ", w[1..^1]), last = w[^1];
        GameObject o = null;
        // Tries the longest run of words first and stops at the first name found. For "put Main
        // Camera 1 2 3", k=6 down to k=4 miss and k=3 matches, so w becomes put, Main Camera, 1,
        // 2, 3. If nothing matches, o stays null and w is left as it was.
        for (int k = w.Length; k > 1 && o == null; k--)
        {
            if (Scene.objects.TryGetValue(string.Join(" ", w[1..k]), out o))
            {
                w = new[] { w[0], o.name }.Concat(w[k..]).ToArray();
            }
        }
        // Bad numbers, missing words and missing components throw here and print one line, so the
        // input loop keeps going.
        try
        {
            switch (w[0])
            {
                case "level":
                    LevelSelection.currentLevel = int.Parse(w[1]);
                    break;
                case "pref":
                    PlayerPrefs.SetInt(name, int.Parse(last));
                    break;
                case "axis":
                    CnInputManager.SetAxis(name, Number(last));
                    CrossPlatformInputManager.SetAxis(name, Number(last));
                    break;
                case "button":
                    // Only "1" presses the button and any other last word releases it; buttons are
                    // a set, so a second press changes nothing.
                    if (last == "1")
                    {
                        CrossPlatformInputManager.SetButtonDown(name);
                    }
                    else
                    {
                        CrossPlatformInputManager.SetButtonUp(name);
                    }
                    break;
                case "run":
                    Engine.Run(Number(w[1]));
                    break;
                // Without a found object these guards fail, and the command falls to the default
                // case; a slider calls its listeners only when its value changes.
                case "slider" when o != null:
                    o.GetComponent<Slider>().value = Number(w[2]);
                    break;
                case "click" when o != null:
                    // Calls the named method on the object, with the parsed number if a fourth
                    // word is given and null otherwise.
                    o.SendMessage(w[2], w.Length > 3 ? Number(w[3]) : null);
                    break;
                case "put" when o != null:
                    o.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                    break;
                case "show" when o != null:
                    Rigidbody rb = o.GetComponent<Rigidbody>();
                    Animator animator = o.GetComponent<Animator>();
                    Console.WriteLine(o.name + (o.activeInHierarchy ? " active " : " inactive ") + o.transform.position + " " + o.transform.eulerAngles
                        + (rb ? " velocity " + rb.velocity : "")
                        + (animator ? " animator " + string.Join(" ", animator.parameters.Where(p => p.Value).Select(p => p.Key)) : ""));
                    break;
                default:
                    Console.WriteLine("unknown command or object: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot do '" + line + "': " + e.Message);
        }
    }
}
