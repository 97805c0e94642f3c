/*
 * Drives the game from the console: it registers the scenes, boots into Menu, then reads one
 * command per line until quit, end of input or Application.Quit. Each command that does not throw
 * is followed by exactly one frame, so show and unknown words also move game time on by one step.
 * A thrown exception, such as a missing NAME or an unparsable number, is printed instead and skips
 * that frame.
 */
using System;
using System.Globalization;
using UnityEngine;

// Plays the game in place of Unity's player: one command a line, then one frame.
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Boot("Menu");
        Console.WriteLine("Commands: show, click NAME, set NAME VALUE, wait SECONDS, quit");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.Write(Execute(line));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    // What the command shows: the screen for show, otherwise what went wrong, if anything.
    public static string Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string said = null;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "show":
                said = Engine.Screen();
                break;
            case "click":
                said = Engine.Click(words[1]);
                break;
            case "set":
                said = Engine.Set(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "wait":
                Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            default:
                said = "Commands: show, click NAME, set NAME VALUE, wait SECONDS, quit";
                break;
        }
        Engine.Frame();
        // Empty when nothing was said, as after wait or a successful click or set; otherwise the
        // text with exactly one trailing newline.
        return said == null ? "" : said.TrimEnd('\n') + "\n";
    }
}
