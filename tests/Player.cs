/*
 * Base class of the test classes: xUnit makes a new instance per test, so each test boots the game
 * afresh at the menu. Commands go to Program.Execute, and the helpers read the screen it prints:
 * one object per line, its name after leading spaces, and any text in quotes at the end.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes from a new run, by the commands that a player types.
public abstract class Player
{
    protected const string Map1Solution = "PURPLE ORANGE GREEN GREY BLUE YELLOW RED PINK";
    protected const string Map2Solution = "PURPLE GREEN RED BLUE ORANGE YELLOW GREY PINK";

    protected Player()
    {
        // Scenes must be registered before Boot loads Menu.
        Scenes.Register();
        Engine.Boot("Menu");
        LangFactory.Reload();
    }

    // Runs the commands; returns the screen after them.
    protected static string Play(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
        return Program.Execute("show");
    }

    // The clicks that put the aliens, named from ship 0 to ship 7, on their ships.
    protected static string[] Place(string aliens)
    {
        // "PURPLE GREEN" gives click PURPLE, click Ship0, click GREEN, click Ship1.
        return aliens.Split(' ').SelectMany((alien, ship) => new[] { "click " + alien, "click Ship" + ship }).ToArray();
    }

    protected static bool Shown(string screen, string name)
    {
        // The name must open the line and end at a space or the line's end, so Star1 does not
        // match Star10.
        return Regex.IsMatch(screen, "^ *" + Regex.Escape(name) + "( |$)", RegexOptions.Multiline);
    }

    protected static string TextOf(string screen, string name)
    {
        // Takes the quoted text at the end of the first matching line; gives an empty string when
        // no line matches.
        return Regex.Match(screen, "^ *" + Regex.Escape(name) + ".*? \"(.*)\"$", RegexOptions.Multiline).Groups[1].Value;
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
