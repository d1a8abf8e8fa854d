// The start: does Unity's part for the game's scripts. Frames run continuously; each line on standard input is the
// device's input (see README: click, type, down/move/up, wait, contact, pause/resume, answer, show, quit).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Fixed step of one thirtieth of a second. Each Host.Frame advances the game by this much, and
    /// the loop below aims for 30 frames per second of real time.
    /// </summary>
    const float FrameTime = 1f / 30f;

    /// <summary>
    /// Loads the menu, then mixes input lines with frames in real time until "quit" or the end of
    /// input. Exit code 0 in both cases.
    /// </summary>
    public static int Main()
    {
        Scenes.Start();
        var lines = new BlockingCollection<string>();
        // The reader thread blocks on standard input so the frame loop never waits on it. At the
        // end of input, CompleteAdding lets the loop see IsCompleted. IsBackground keeps the
        // thread from holding the process open.
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
        var clock = Stopwatch.StartNew();
        double frames = 0;
        while (true)
        {
            string line;
            // Waits at most 5 ms for a line, so frames keep running while no input arrives.
            if (lines.TryTake(out line, 5))
            {
                if (!Execute(line.Trim())) break;
                // Each input line is followed by one frame, so its effect is on screen before the
                // next line is read.
                Host.Frame(FrameTime);
                // Resets the frame count to real elapsed time. Frames already run inside a "wait"
                // are then not made up again. For example, after 2.0 s the count becomes 60.
                frames = clock.Elapsed.TotalSeconds / FrameTime;
            }
            else if (lines.IsCompleted) break;
            // Catches up to real time. At 1.0 s with 28 frames counted, two more frames run.
            while (frames < clock.Elapsed.TotalSeconds / FrameTime) { Host.Frame(FrameTime); frames++; }
        }
        Host.Quit();
        return 0;
    }

    /// <summary>
    /// Invariant culture, so "0.5" reads the same on any locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Carries out one input line; false on quit.</summary>
    public static bool Execute(string line)
    {
        // Empty words are dropped, so repeated spaces don't matter. Blank lines and lines starting
        // with # do nothing.
        var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        // Only malformed input is caught: a missing word (IndexOutOfRange), a bad number (Format)
        // or an unknown result name (Argument). Each is printed and the loop goes on; other
        // exceptions propagate.
        try
        {
            switch (w[0])
            {
                // The target is the whole rest of the line, so it may contain spaces. The message
                // names only its first word.
                case "click": if (!Device.Click(line.Substring(5).Trim())) Console.WriteLine("> " + w[1] + " does not take the click"); break;
                // The first word after "type" is the target, and the text is taken from the line
                // after that word, trimmed.
                case "type": Device.Type(w[1], line.Substring(line.IndexOf(w[1]) + w[1].Length).Trim()); break;
                case "down": Device.Down(F(w[1]), F(w[2])); break;
                case "move": Device.Move(F(w[1]), F(w[2])); break;
                case "up": Device.Up(); break;
                case "wait": Host.Run(F(w[1]), FrameTime); break;
                case "contact":
                    // "trigger" anywhere after the command marks a trigger contact. The fourth
                    // word is the phase unless it is "trigger", and the default is "enter". Only
                    // "stay" reads a duration from the fifth word. For example, "contact a b stay
                    // 0.5" gives stay for 0.5, and "contact a b trigger" gives enter as a trigger.
                    bool trigger = Array.IndexOf(w, "trigger") > 0;
                    string phase = w.Length > 3 && w[3] != "trigger" ? w[3] : "enter";
                    Device.Contact(w[1], w[2], trigger, phase, phase == "stay" ? F(w[4]) : 0f);
                    break;
                case "pause": Device.Background(true); break;
                case "resume": Device.Background(false); break;
                case "answer":
                    // Result names match case-insensitively. An unknown name throws
                    // ArgumentException, which is printed by the handler below.
                    if (!Device.Answer((MNDialogResult)Enum.Parse(typeof(MNDialogResult), w[1], true))) Console.WriteLine("> no dialog is open");
                    break;
                case "show": Console.Write(Device.Show()); break;
                case "quit": return false;
                default: Console.WriteLine("> unknown input: " + line); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("> " + e.Message);
        }
        return true;
    }
}
