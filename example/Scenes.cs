/*
 * Gives Engine a builder for each scene name and stores the map-config prefabs that Map later
 * loads from Resources, so Register has to run before any scene loads. Each builder makes its
 * objects through small helpers that create named GameObjects, add one component each and hook
 * button clicks straight to component methods, since no scene file carries those links. Map and
 * Challenge both build their board through Game, which returns the controller so the caller can
 * finish wiring it. The names given to objects are the ones that GameObject.Find and the tests'
 * commands look up.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Builds the game's scenes and prefabs in code, in place of Unity's scene files: the objects that the game needs,
// with the game's components wired as the scripts expect. Art is blank placeholders named after it.
public static class Scenes
{
    /// <summary>
    /// Alien colours in a fixed order that ties several places together: MapConfigPrefab reads the
    /// first eight and indexes them with the rule arrays, and Game makes one alien button per entry
    /// in this order.
    /// </summary>
    static readonly BoardColor[] colors =
    {
        BoardColor.GREEN, BoardColor.RED, BoardColor.PURPLE, BoardColor.YELLOW,
        BoardColor.ORANGE, BoardColor.GREY, BoardColor.PINK, BoardColor.BLUE
    };

    /// <summary>
    /// Must run before any scene is loaded or any map config is read from Resources, because the
    /// scene builders and the config prefabs exist only once registered here; Player's constructor
    /// calls it ahead of Engine.Boot.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("SelectMap", SelectMap);
        for (int i = 1; i <= 20; i++)
        {
            // A copy per pass is needed: a C# for loop has one i shared by all passes, so lambdas
            // capturing i would all see 21 when the scenes load later; with id, Map7 builds map 7.
            int id = i;
            Engine.RegisterScene("Map" + id, () => Map(id));
        }
        Engine.RegisterScene("Challenge", Challenge);
        Engine.RegisterScene("MapEvaluator", Evaluator);
        // The scene after the adventure's end holds only a Back button to the menu, placed at the
        // root because no parent is given.
        Engine.RegisterScene("FinishAdventure", () => Loader("Back", null, "Menu"));

        // Rule of each colour, in the order of colors: a FixedValidPositions, or -1 for next to GREEN.
        Engine.Prefab(MapConfigPrefab(new[] { 0, 1, 2, 3, 4, 0, 1, 2 }, true), "Prefabs/MapConfigs/Map1Config");
        // Maps 2 to 20 share one prefab, since Range(2, 19) yields the 19 numbers 2 to 20; in it
        // RED gets -1, a NeighbourRule that wants it next to GREEN, and hints start off, unlike
        // Map1.
        Engine.Prefab(MapConfigPrefab(new[] { 0, -1, 2, 3, 4, 1, 1, 2 }, false),
            Enumerable.Range(2, 19).Select(i => "Prefabs/MapConfigs/Map" + i + "Config").ToArray());
    }

    /// <summary>
    /// Every object the builders make comes from here, at the root unless a parent is given; active
    /// defaults to true, so windows that must start hidden pass false.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null)
            g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// One new object carrying one new component, which is what the builders wire; the object's
    /// name is what the tests' commands and GameObject.Find look for.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static TextMeshProUGUI Text(string name, GameObject parent = null, string text = "")
    {
        var t = Add<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// The Image goes on the given object itself, so GetComponent&lt;Image&gt; on that object finds
    /// it, as the trash test checks.
    /// </summary>
    static Image Img(GameObject g, string sprite)
    {
        var image = g.AddComponent<Image>();
        image.sprite = Art(sprite);
        return image;
    }

    /// <summary>
    /// A null name gives no sprite, used where the sprites to show are supplied separately, as for
    /// the title and the score background; any other name gives a new Sprite carrying only that
    /// name, which the screen and tests read back, such as TitleEN or MapActive.
    /// </summary>
    static Sprite Art(string name)
    {
        return name == null ? null : new Sprite { name = name };
    }

    static Button Btn(string name, GameObject parent = null)
    {
        return Add<Button>(name, parent);
    }

    /// <summary>
    /// A button that loads the scene named by scene; the listener is added here because, without a
    /// scene file, nothing else connects the click to LoadScene.OnClick.
    /// </summary>
    static void Loader(string name, GameObject parent, string scene)
    {
        var button = Btn(name, parent);
        var loader = button.gameObject.AddComponent<LoadScene>();
        loader.mapToLoad = scene;
        button.onClick.AddListener(loader.OnClick);
    }

    static void Menu()
    {
        var language = Add<LangSelectorManager>("Language");
        // Option order matters: index 0 is Spanish and 1 English, the same order as the title's
        // sprites below, and "set Language 1" in the tests picks English.
        var selector = language.selector = language.gameObject.AddComponent<TMP_Dropdown>();
        selector.options.Add(new TMP_Dropdown.OptionData("Spanish"));
        selector.options.Add(new TMP_Dropdown.OptionData("English"));
        selector.captionText = Text("Caption", language.gameObject);
        // The new index is dropped; OnLangChange is called with no argument.
        selector.onValueChanged.AddListener(value => language.OnLangChange());

        var title = Add<LocalizedImage>("Title");
        title.image = Img(title.gameObject, null);
        title.sprites = new[] { Art("TitleES"), Art("TitleEN") };
        title.refresh = true;

        var banner = Add<MenuChallengeBanner>("ChallengeMode");
        // Banner and Challenge button share the key ChallengeMode, the PlayerPrefs entry that the
        // tests set to 1 to unlock the challenge and that winning Map20 sets.
        banner.unLockString = "ChallengeMode";
        Text("Text", banner.gameObject);
        var challenge = Btn("Challenge");
        var locked = challenge.gameObject.AddComponent<LoadSceneItemLocked>();
        locked.mapToLoad = "Challenge";
        locked.unLockString = "ChallengeMode";
        locked.padlock = Obj("Padlock", challenge.gameObject);
        locked.active = Obj("Active", challenge.gameObject);
        locked.inactive = Obj("Inactive", challenge.gameObject);
        challenge.onClick.AddListener(locked.OnClick);
        Loader("Play", null, "SelectMap");

        var exit = Btn("Exit");
        var exitController = exit.gameObject.AddComponent<ExitController>();
        exitController.exitWindow = Obj("ExitWindow");
        exit.onClick.AddListener(exitController.OpenExitWindow);
        Btn("ExitYes", exitController.exitWindow).onClick.AddListener(exitController.OnExit);
        Btn("ExitNo", exitController.exitWindow).onClick.AddListener(exitController.CloseExitWindow);

        var developers = Btn("Developers");
        var mode = developers.gameObject.AddComponent<DevelopersMode>();
        // The window starts inactive and holds the Evaluator button, so the evaluator is reached
        // only once DevelopersMode opens it; the tests open it with the fifth click on Developers.
        mode.developersModeWindow = Obj("DevelopersWindow", null, false);
        developers.onClick.AddListener(mode.OnTouch);
        Loader("Evaluator", mode.developersModeWindow, "MapEvaluator");

        var alien = Add<RandomColors>("Alien");
        alien.painter = alien.gameObject.AddComponent<PartsPainter>();
        alien.painter.PartsToPaint = new[] { Img(alien.gameObject, "Alien") };

        var trash = Add<TrashGenerator>("Trash");
        trash.isActive = true;
        trash.elementsToGenerate = 1;
        trash.minGenerateTime = 3;
        trash.maxGenerateTime = 6;
        // Each piece is first built as a scene object and then handed to Engine.Prefab, whose
        // results fill trashElements in the order Can, Bottle.
        trash.trashElements = new[] { "Can", "Bottle" }.Select(name =>
        {
            var item = Add<TrashItem>(name);
            item.trashImage = Img(item.gameObject, name);
            return Engine.Prefab(item.gameObject);
        }).ToArray();
    }

    static void SelectMap()
    {
        // Twenty buttons, matching the twenty Map scenes Register makes; each is named MapN, the
        // name the tests click and find, and holds its id for LoadMap.
        for (int id = 1; id <= 20; id++)
        {
            var button = Btn("Map" + id);
            var map = button.gameObject.AddComponent<MapBtn>();
            map.mapId = id;
            button.onClick.AddListener(map.LoadMap);
            map.stars = Add<StarsController>("Stars", button.gameObject);
            map.stars.star1 = Obj("Star1", map.stars.gameObject);
            map.stars.star2 = Obj("Star2", map.stars.gameObject);
            map.stars.star3 = Obj("Star3", map.stars.gameObject);
            // Each button starts on the MapInactive sprite, with MapActive kept for when it
            // unlocks; the tests see MapActive on Map2 once Map1 has two stars.
            var image = button.gameObject.AddComponent<ActiveInactiveImageController>();
            image.image = Img(button.gameObject, "MapInactive");
            image.activeSprite = Art("MapActive");
            map.partsToActive = new[] { image };
            map.padlock = Obj("Padlock", button.gameObject);
        }
        Loader("Back", null, "Menu");
    }

    /// <summary>
    /// Turns a number from a rule array into a rule object: a negative number gives a NeighbourRule
    /// named NEXT_TO whose validPositions keeps its default, and any other number is cast to
    /// FixedValidPositions, which also names the object; -1 gives NEXT_TO, while 2 gives a
    /// BasicRule named after the enum member with value 2.
    /// </summary>
    static BasicRule Rule(int positions, GameObject parent = null)
    {
        if (positions < 0)
            return Add<NeighbourRule>("NEXT_TO", parent);
        var rule = Add<BasicRule>(((FixedValidPositions)positions).ToString(), parent);
        rule.validPositions = (FixedValidPositions)positions;
        return rule;
    }

    /// <summary>
    /// rules needs at least eight entries, one per colour in colors order; the rules become
    /// children before MapConfig is added, and the whole object is what Register stores as a
    /// prefab.
    /// </summary>
    static GameObject MapConfigPrefab(int[] rules, bool showHints)
    {
        var config = Obj("MapConfig");
        for (int i = 0; i < 8; i++)
        {
            BasicRule rule = Rule(rules[i], config);
            rule.alienColor = colors[i];
            // Only neighbour rules get a partner, always GREEN, and fixed rules keep EMPTY; in the
            // Map2 prefab, RED's rule is therefore NEXT_TO with GREEN as the other alien.
            rule.otherAlienColor = rules[i] < 0 ? BoardColor.GREEN : BoardColor.EMPTY;
            rule.showHints = showHints;
        }
        config.AddComponent<MapConfig>();
        return config;
    }

    static void Map(int id)
    {
        // Loads the prefab Register stored for this id; Unity names the copy MapConfig(Clone),
        // which is how the tests find it.
        var config = (GameObject)Object.Instantiate(Resources.Load("Prefabs/MapConfigs/Map" + id + "Config"));
        // From a map, Continue on the score window calls ExitGame and Back loads SelectMap.
        var gc = Game<GameController>(config.GetComponent<MapConfig>(), "SelectMap", game => game.ExitGame);
        gc.mapId = id;
        // Only maps 1 and 2 get a tutorial bubble.
        if (id > 2)
            return;
        var bubble = Obj("Tutorial");
        Img(bubble, "Bubble");
        var message = Text("Message", bubble);
        if (id == 1)
        {
            bubble.AddComponent<TutorialController>().messageText = message;
            return;
        }
        // Map 2's tutorial works on GREEN and RED, the two colours that the shared prefab's
        // neighbour rule links.
        var tutorial = bubble.AddComponent<ExtendedTutorialController>();
        tutorial.messageText = message;
        tutorial.mapId = 2;
        tutorial.firstColor = BoardColor.GREEN;
        tutorial.secondColor = BoardColor.RED;
    }

    static void Challenge()
    {
        // Unlike a map's config, this one starts with no rule children; the generator holds it
        // together with the rule prefabs below.
        var config = Add<MapConfig>("MapConfig");
        var gc = Game<ChallengeGameController>(config, "Menu", game => game.ExitGame);
        // The game does not start on its own; it waits for Start in the details layer, which is
        // wired below to InitGame.
        gc.startGameOnInit = false;
        var generator = Add<MapGenerator>("Generator");
        generator.mapConfig = config;
        // Twelve rule prefabs: five fixed ones for the numbers 0 to 4 and seven alike NEXT_TO
        // ones, each built at the root before Engine.Prefab takes it; the neighbour ones get no
        // otherAlienColor here.
        generator.rulesPrefabs = new[] { 0, 1, 2, 3, 4, -1, -1, -1, -1, -1, -1, -1 }.Select(p => Engine.Prefab(Rule(p).gameObject)).ToArray();
        generator.fController = Add<FrozeController>("Ice");
        // Must come after Game, because GameObject.Find only sees objects already in the scene and
        // Ship0 to Ship7 are made there; run earlier, Find returns null and GetComponent throws.
        generator.fController.ships = Enumerable.Range(0, 8).Select(i => GameObject.Find("Ship" + i).GetComponent<Button>()).ToArray();
        var flow = Add<ChallengeGameFlowController>("Flow");
        // Flow, generator and game controller point at one another, and all of these links are set
        // before the scene runs.
        flow.mapGenerator = generator;
        flow.gameController = gc;
        generator.challengeGameFlowController = flow;
        gc.gameFlowController = flow;

        var details = gc.detailsLayer = Add<LevelDetailsController>("Details");
        details.levelText = Text("Level", details.gameObject);
        details.solutionsText = Text("Solutions", details.gameObject);
        details.scoreText = Text("LostHours", details.gameObject);
        Btn("Start", details.gameObject).onClick.AddListener(gc.InitGame);
        // Deactivated only after its texts and Start button hang under it, so the whole layer
        // starts hidden.
        details.gameObject.SetActive(false);
        // Restart sits outside the details layer; the tests show that it returns to level 1 with
        // zero lost hours.
        Btn("Restart").onClick.AddListener(gc.OnRestartGame);
    }

    // The board of a map or of the challenge: the game, its clock, the aliens, the ships and the windows.
    static T Game<T>(MapConfig config, string back, System.Func<T, System.Action> exit) where T : GameController, new()
    {
        // exit picks the action from the controller made here, since the caller has none yet; both
        // callers pass game => game.ExitGame, so Continue calls ExitGame on this instance.
        var gc = Add<T>("Game");
        gc.gameObject.AddComponent<AudioSource>();
        var countdown = Add<InitialCountdown>("Countdown", gc.gameObject);
        countdown.gameObject.AddComponent<AudioSource>();
        // The three countdown numbers start hidden; the tests see Three right after a map loads,
        // then Two and One a second apart.
        countdown.three = Obj("Three", countdown.gameObject, false);
        countdown.two = Obj("Two", countdown.gameObject, false);
        countdown.one = Obj("One", countdown.gameObject, false);

        var timer = Add<TimerController>("Timer");
        timer.gameObject.AddComponent<AudioSource>();
        timer.textGui = timer.gameObject.AddComponent<TextMeshProUGUI>();
        timer.timerAnimator = timer.gameObject.AddComponent<Animator>();

        gc.rulesController = Add<RulesController>("Rules");
        gc.rulesController.mapConfig = config;
        // The config is moved under the Rules object, so a map's instantiated prefab and the
        // challenge's empty MapConfig both end up as its child.
        config.transform.SetParent(gc.rulesController.transform);

        foreach (BoardColor color in colors)
        {
            // Alien buttons are named after their colour, such as GREEN or RED, which is what
            // "click GREEN" and the solution strings in the tests use.
            var alien = Btn(color.ToString());
            var picker = alien.gameObject.AddComponent<AlienPicker>();
            picker.alienColor = color;
            picker.eyes = new[] { Obj("Eyes", alien.gameObject) };
            picker.background = Obj("Selected", alien.gameObject);
            alien.gameObject.AddComponent<PartsPainter>().PartsToPaint = new[] { Img(alien.gameObject, "Alien") };
            alien.gameObject.AddComponent<AlienAnimatorController>().alienAnimator = alien.gameObject.AddComponent<Animator>();
            alien.onClick.AddListener(picker.OnAlienPicked);
        }
        for (int i = 0; i < 8; i++)
        {
            // Copy for the closure, as in Register: without it, every ship would report 8.
            int index = i;
            // The names Ship0 to Ship7 are what Challenge's FrozeController lookup and the tests'
            // clicks rely on.
            var ship = Btn("Ship" + i);
            var view = ship.gameObject.AddComponent<ShipController>();
            view.boardIndex = i;
            view.alien = Add<PartsPainter>("Alien", ship.gameObject);
            view.alien.PartsToPaint = new[] { Img(view.alien.gameObject, "Alien") };
            view.hint = Obj("Hint", ship.gameObject);
            view.right = Obj("Right", ship.gameObject);
            view.wrong = Obj("Wrong", ship.gameObject);
            ship.onClick.AddListener(() => gc.OnShipPicked(index));
        }

        gc.finishWindow = Obj("FinishWindow");
        Btn("Finish", gc.finishWindow).onClick.AddListener(gc.OnEndGame);
        var score = Add<ScoreController>("ScoreWindow");
        gc.scoreWindow = score.gameObject;
        score.gameObject.AddComponent<AudioSource>();
        // Starts with no sprite; Victory and Defeat are kept alongside for the controller to
        // choose between.
        score.background = Img(score.gameObject, null);
        score.backgroundVictory = Art("Victory");
        score.backgroundDefeat = Art("Defeat");
        score.messageText = Text("Message", score.gameObject);
        score.star1 = Obj("Star1", score.gameObject);
        score.star2 = Obj("Star2", score.gameObject);
        score.star3 = Obj("Star3", score.gameObject);
        // exit(gc) runs now, while building, and its result is the action that Continue calls.
        Btn("Continue", score.gameObject).onClick.AddListener(exit(gc));

        var help = Add<HelpInGameController>("Help");
        help.rc = gc.rulesController;
        help.gc = gc;
        // The tip window starts hidden; in the tests it shows once an alien has been selected for
        // five seconds.
        help.window = Obj("Tip", help.gameObject, false);
        help.localizedText = help.window.AddComponent<LocalizedText>();
        help.localizedText.textObject = help.window.AddComponent<TextMeshProUGUI>();
        help.localizedText.refresh = true;

        // Back goes to the scene named by back: SelectMap from a map, Menu from the challenge.
        Loader("Back", null, back);
        Add<AdsController>("Ads");
        return gc;
    }

    static void Evaluator()
    {
        var evaluator = Add<MapEvaluator>("Evaluator");
        var slider = evaluator.slider = Add<Slider>("MapSlider");
        // The range 1 to 20 matches the twenty maps; the value is set before the listener is
        // attached, so building does not call OnSiliderChange, and the button text starts as Load
        // Map 1 to agree with it.
        slider.minValue = 1;
        slider.maxValue = 20;
        slider.value = 1;
        slider.onValueChanged.AddListener(value => evaluator.OnSiliderChange());
        var load = Btn("LoadMap");
        load.onClick.AddListener(evaluator.LoadMap);
        evaluator.btnLoaderTxt = Text("Text", load.gameObject, "Load Map 1");
        evaluator.mapNameTxt = Text("MapName");
        evaluator.outputTxt = Text("Output");
        // A RulesController serves as the place where loaded map configs are held; the tests read
        // the loaded config back from Holder's mapConfig.
        evaluator.mapConfigHolder = Add<RulesController>("Holder").transform;

        var window = evaluator.mapSolutionsWindow = Obj("SolutionsWindow");
        evaluator.solutionsSlider = Add<Slider>("Solutions", window);
        Text("Text", evaluator.solutionsSlider.gameObject);
        evaluator.solutionsSlider.onValueChanged.AddListener(value => evaluator.DrawSolution());
        // Eight painters, one per ship, to draw a found solution; the tests read each painter's
        // colour to rebuild the board.
        evaluator.solutionPainters = Enumerable.Range(0, 8).Select(i =>
        {
            var painter = Add<PartsPainter>("Solution" + i, window);
            painter.PartsToPaint = new[] { Img(painter.gameObject, "Alien") };
            return painter;
        }).ToArray();
        Btn("UnlockAllMaps").onClick.AddListener(evaluator.UnlockAllMaps);
        Loader("Back", null, "Menu");
    }
}
