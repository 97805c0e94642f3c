/*
 * Each test starts from the menu of a fresh run made by Player's constructor, types commands, and
 * checks the printed screen, component fields and saved PlayerPrefs. A map opens only once the one
 * before has two stars, so tests that start a later map first save that score for the map before.
 * Waits are seconds of game time: three for a map's countdown, and more for the clock, the
 * tutorials, the tip and the menu's trash.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each part of the game, played through the example's scenes.
public class GameTests : Player
{
    [Fact]
    public void AMapIsPlayedToItsEnd()
    {
        // Loading Map1 shows Three at once; Two and One follow a second apart, and the game is
        // PLAYING after the third second.
        Assert.True(Shown(Play("click Play", "click Map1"), "Three"));
        Assert.True(Shown(Play("wait 1"), "Two"));
        Assert.True(Shown(Play("wait 1"), "One"));
        Play("wait 1");
        Assert.Equal(GameState.PLAYING, Find<GameController>("Game").gameState);

        // Place expands Map1Solution into sixteen clicks, each alien followed by its ship; with
        // all eight right, Finish appears.
        string screen = Play(Place(Map1Solution));
        Assert.True(Shown(screen, "Finish"));
        screen = Play("click Finish");
        Assert.True(Shown(screen, "Star3"));
        // The message is in Spanish, the language of a fresh run.
        Assert.Equal("¡Perfecto! Todos los alienígenas viajan contentos", TextOf(screen, "Message"));
        // Counts Right markers, one line per ship whose alien is right: eight here.
        Assert.Equal(8, screen.Split('\n').Count(line => line.Trim() == "Right"));

        screen = Play("click Continue");
        Assert.StartsWith("[SelectMap", screen);
        // Three stars are saved under the map's name, the key that drives the map's stars and the
        // next map's lock.
        Assert.Equal(3, PlayerPrefs.GetInt("Map1"));
    }

    [Fact]
    public void TheClockRunningOutEndsTheGameAndKeepsTheBestScore()
    {
        // Map2 at two stars unlocks Map3, and Map3 at two stars is the best score that a defeat
        // must not lower.
        PlayerPrefs.SetInt("Map2", 2);
        PlayerPrefs.SetInt("Map3", 2);
        // One alien is placed, then 60 seconds run the clock out, ending the game lost with no
        // stars.
        string screen = Play("click Play", "click Map3", "wait 3", "click GREEN", "click Ship0", "wait 60");
        Assert.Equal(GameState.END, Find<GameController>("Game").gameState);
        Assert.Equal("Los alienígenas no están contentos. Inténtalo otra vez", TextOf(screen, "Message"));
        Assert.False(Shown(screen, "Star1"));

        Play("click Continue");
        Assert.Equal(2, PlayerPrefs.GetInt("Map3"));
    }

    [Fact]
    public void TheTutorialsTeachWhileTheClockWaits()
    {
        // In Map1's tutorial, the messages follow each step, and the clock holds at 60 while the
        // tutorial runs, dropping to 58 in the two seconds after it closes.
        string screen = Play("click Play", "click Map1", "wait 3");
        Assert.Equal("Toca un alienígena para seleccionarlo", TextOf(screen, "Message"));
        Assert.Equal("Ahora toca una nave donde se cumpla su regla", TextOf(Play("click GREEN"), "Message"));
        screen = Play("click Ship0", "wait 2");
        Assert.Equal("¡Bien! Coloca otro alienígena", TextOf(screen, "Message"));
        Assert.Equal("60", TextOf(screen, "Timer"));
        screen = Play("click RED", "click Ship4", "wait 2");
        Assert.False(Find<TutorialController>("Tutorial").messageText.enabled);
        Assert.Equal("58", TextOf(screen, "Timer"));

        PlayerPrefs.SetInt("Map1", 2);
        // Back from Map1 returns to SelectMap, where Map2 is now open; clicking RED first gets a
        // prompt to pick GREEN instead.
        screen = Play("click Back", "click Map2", "wait 3", "click RED");
        Assert.Equal("Selecciona el alienígena verde", TextOf(screen, "Message"));
        Assert.Equal("Su regla pide una nave de la fila de arriba", TextOf(Play("click GREEN"), "Message"));
        // Ship4 is wrong for GREEN, which must sit in the top row; clicking Ship4 with no alien
        // picked empties it, and GREEN then goes to Ship1.
        screen = Play("click Ship4", "wait 2");
        Assert.Equal("El verde debe ir en la fila de arriba: muévelo", TextOf(screen, "Message"));
        Assert.Equal("¡Bien! Ahora selecciona el alienígena rojo", TextOf(Play("click Ship4", "click GREEN", "click Ship1"), "Message"));
    }

    [Fact]
    public void ATipAndEveryHintShowAfterFiveSecondsWithAnAlienSelected()
    {
        PlayerPrefs.SetInt("Map1", 2);
        PlayerPrefs.SetInt("Map2", 2);
        // Map3 uses the shared config, whose hints start off; after four seconds with GREEN
        // selected nothing shows, and at six the tip and hints are up.
        string screen = Play("click Play", "click Map3", "wait 3", "click GREEN", "wait 4");
        Assert.False(Shown(screen, "Tip"));
        Assert.False(Shown(screen, "Hint"));

        screen = Play("wait 2");
        Assert.StartsWith("HELP_IN_GAME_TEXT_", Find<LocalizedText>("Tip").textKey);
        Assert.DoesNotContain("NOT FOUND", TextOf(screen, "Tip"));
        Assert.All(Find<MapConfig>("MapConfig(Clone)").GetComponentsInChildren<BasicRule>(), rule => Assert.True(rule.showHints));
        // Hints mark ships 0 to 3, the four ships GREEN's rule accepts, and each of them prints a
        // Hint line.
        Assert.Equal(new[] { true, true, true, true, false, false, false, false }, Find<GameController>("Game").hints);
        Assert.Equal(4, screen.Split('\n').Count(line => line.Trim() == "Hint"));

        // Later, with GREEN clicked again, the tip and hints are gone and every rule's showHints
        // is off once more.
        screen = Play("wait 6", "click GREEN");
        Assert.False(Shown(screen, "Tip"));
        Assert.False(Shown(screen, "Hint"));
        Assert.All(Find<MapConfig>("MapConfig(Clone)").GetComponentsInChildren<BasicRule>(), rule => Assert.False(rule.showHints));
    }

    [Fact]
    public void AMapIsUnlockedOnceTheOneBeforeHasTwoStars()
    {
        // Clicking a locked map leaves the player on SelectMap.
        string screen = Play("click Play", "click Map2");
        Assert.StartsWith("[SelectMap", screen);
        Assert.False(Find<MapBtn>("Map1").padlock.activeSelf);
        Assert.True(Find<MapBtn>("Map2").padlock.activeSelf);

        // One star on Map1 is not enough: Map2 stays locked and one star shows. Back and Play
        // rebuild SelectMap so that it reads the new value.
        PlayerPrefs.SetInt("Map1", 1);
        Play("click Back", "click Play");
        Assert.True(Find<MapBtn>("Map2").padlock.activeSelf);
        Assert.Equal(new[] { true, false, false }, Stars("Map1"));

        PlayerPrefs.SetInt("Map1", 2);
        Play("click Back", "click Play");
        Assert.False(Find<MapBtn>("Map2").padlock.activeSelf);
        Assert.Equal("MapActive", Find<UnityEngine.UI.Image>("Map2").sprite.name);
        Assert.Equal(new[] { true, true, false }, Stars("Map1"));
        Assert.StartsWith("[Map2", Play("click Map2"));
    }

    /// <summary>
    /// Which of a map button's three star objects are active.
    /// </summary>
    static bool[] Stars(string map)
    {
        StarsController stars = Find<MapBtn>(map).stars;
        return new[] { stars.star1, stars.star2, stars.star3 }.Select(star => star.activeSelf).ToArray();
    }

    [Fact]
    public void TheMenuLocksTheChallengeAndSwitchesLanguage()
    {
        // Play with no commands just prints the fresh run's menu; the locked Challenge button
        // prints as disabled, and clicking it gives a message instead of loading.
        string screen = Play();
        Assert.Contains("Challenge (disabled)", screen);
        Assert.Equal("Termina la aventura para desbloquear el modo desafío", TextOf(screen, "Text"));
        Assert.Equal("Challenge is disabled", Program.Execute("click Challenge").Trim());

        // Index 1 is English; the dropdown prints its options between angle brackets, and the
        // title switches to TitleEN.
        screen = Play("set Language 1");
        Assert.Equal("English", TextOf(screen, "Caption"));
        Assert.Contains("<Spanish|English>", screen);
        Assert.Contains("[TitleEN]", screen);

        PlayerPrefs.SetInt("ChallengeMode", 1);
        // Going to SelectMap and back rebuilds the menu, which then reads the saved ChallengeMode
        // flag; the chosen language survives the scene change.
        screen = Play("click Play", "click Back");
        Assert.Equal("English", TextOf(screen, "Caption"));
        Assert.Equal("Challenge mode unlocked!", TextOf(screen, "Text"));
        Assert.StartsWith("[Challenge", Play("click Challenge"));
    }

    [Fact]
    public void TheExitDialogOpensClosesAndExits()
    {
        Assert.False(Shown(Play(), "ExitWindow"));
        Assert.True(Shown(Play("click Exit"), "ExitWindow"));
        Assert.False(Shown(Play("click ExitNo"), "ExitWindow"));
        Play("click Exit", "click ExitYes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void DevelopersModeEvaluatesMapsAndUnlocksThemAll()
    {
        // Four clicks on Developers leave its window hidden; the fifth opens it.
        Assert.False(Shown(Play("click Developers", "click Developers", "click Developers", "click Developers"), "DevelopersWindow"));
        Assert.True(Shown(Play("click Developers"), "DevelopersWindow"));

        string screen = Play("click Evaluator", "set MapSlider 2");
        Assert.Equal("Load Map 2", TextOf(screen, "Text"));
        screen = Play("click LoadMap", "wait 1");
        // 40320 is 8!, every order of the eight aliens on eight ships; Map 2 must have at least
        // one valid order.
        Assert.Matches("^Valid solutions [1-9][0-9]* of 40320$", TextOf(screen, "Output"));

        var painters = Find<MapEvaluator>("Evaluator").solutionPainters;
        var board = new Board();
        for (int i = 0; i < 8; i++)
            board.SetColor(i, Enumerable.Range(1, 8).Cast<BoardColor>().Single(c => painters[i].GetFreeColor(c).Equals(painters[i].PartsToPaint[0].color)));
        var config = Find<RulesController>("Holder").mapConfig;
        // Every alien of the drawn solution must satisfy its own rule in the loaded config.
        Assert.All(Enumerable.Range(0, 8), i => Assert.True(config.GetRuleByAlienColor(board.GetColorForPosition(i)).Evaluate(i, board)));

        Play("click UnlockAllMaps");
        // UnlockAllMaps saves three stars for Map20 and unlocks the challenge, so the menu no
        // longer prints it as disabled.
        Assert.Equal(3, PlayerPrefs.GetInt("Map20"));
        Assert.DoesNotContain("Challenge (disabled)", Play("click Back"));
    }

    [Fact]
    public void TheChallengeCarriesLostHoursFromLevelToLevel()
    {
        PlayerPrefs.SetInt("ChallengeMode", 1);
        // The flag is set after the menu was built, so Play and Back rebuild the menu before
        // Challenge is clicked; a second later the details show level 1 with no lost hours.
        string screen = Play("click Play", "click Back", "click Challenge", "wait 1");
        Assert.Equal("1", TextOf(screen, "Level"));
        Assert.Equal("0", TextOf(screen, "LostHours"));
        Assert.True(int.Parse(TextOf(screen, "Solutions")) > 0);

        screen = Play("click Start", "wait 3");
        // After Start and the countdown, exactly one ship's button is disabled; five seconds later
        // every ship is enabled again.
        Assert.Equal(1, Enumerable.Range(0, 8).Count(i => !Find<UnityEngine.UI.Button>("Ship" + i).enabled));
        screen = Play("wait 5");
        Assert.DoesNotContain("(disabled)", string.Join("", screen.Split('\n').Where(line => line.StartsWith("Ship"))));

        // Solve finds a board for this level's generated rules; placing it and finishing gives
        // three stars, and level 2 starts with no lost hours.
        screen = Play(Place(Solve(Find<MapConfig>("MapConfig"))).Append("click Finish").ToArray());
        Assert.True(Shown(screen, "Star3"));
        screen = Play("click Continue", "wait 1");
        Assert.Equal("2", TextOf(screen, "Level"));
        Assert.Equal("0", TextOf(screen, "LostHours"));

        // Letting the clock run out on level 2 still moves on to level 3, now with 3 lost hours
        // carried over.
        screen = Play("click Start", "wait 65", "click Continue", "wait 1");
        Assert.Equal("3", TextOf(screen, "Level"));
        Assert.Equal("3", TextOf(screen, "LostHours"));

        // Restart returns to level 1 with lost hours back at 0.
        screen = Play("click Restart", "wait 1");
        Assert.Equal("1", TextOf(screen, "Level"));
        Assert.Equal("0", TextOf(screen, "LostHours"));
    }

    // The first board, in alien names from ship 0 to ship 7, that every rule of the map accepts.
    static string Solve(MapConfig config)
    {
        // Tries the 40320 orders of the eight alien colours, values 1 to 8, in the order
        // Permutations.Generate yields them; gives null when no order passes.
        foreach (var order in Permutations.Generate(Enumerable.Range(1, 8).Cast<BoardColor>().ToList()))
        {
            var board = new Board();
            for (int i = 0; i < 8; i++)
                board.SetColor(i, order[i]);
            if (Enumerable.Range(0, 8).All(i => config.GetRuleByAlienColor(order[i]).Evaluate(i, board)))
                return string.Join(" ", order);
        }
        return null;
    }

    [Fact]
    public void WinningMap20FinishesTheAdventure()
    {
        // Map19 at two stars opens Map20, which uses the same shared prefab as Map2, so
        // Map2Solution wins it.
        PlayerPrefs.SetInt("Map19", 2);
        Play("click Play", "click Map20", "wait 3");
        Play(Place(Map2Solution));
        string screen = Play("click Finish", "click Continue");
        // Continuing after the last map loads FinishAdventure instead of SelectMap and saves the
        // ChallengeMode unlock.
        Assert.StartsWith("[FinishAdventure", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("ChallengeMode"));
        Assert.Equal(3, PlayerPrefs.GetInt("Map20"));
    }

    [Fact]
    public void TheMenuTrashDriftsAndFadesAndItsAlienChangesColour()
    {
        var item = Object.FindObjectOfType<TrashItem>();
        Assert.Same(item.GetComponent<UnityEngine.UI.Image>(), item.trashImage);
        // After 1.5 seconds on the menu, the trash piece has moved and the alien has changed
        // colour.
        Vector3 start = item.transform.position;
        var alien = Find<UnityEngine.UI.Image>("Alien");
        Color before = alien.color;
        Play("wait 1.5");
        Assert.NotEqual(start, item.transform.position);
        Assert.NotEqual(before, alien.color);

        Play("wait 17");
        // After 17 more seconds the piece is destroyed, so Unity's overloaded bool gives false,
        // and its image has faded to zero alpha.
        Assert.False(item);
        Assert.True(item.trashImage.color.a <= 0);
    }
}
