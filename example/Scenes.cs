/*
 * Registers every scene with Engine by name and holds the builders all scenes use. Obj makes a
 * named, optionally tagged and parented object at a local position; Canvas, Label, Picture and
 * Button stack UI components on top of Obj. Logo, Menu, Levels and Shop each build a Canvas and a
 * controller object. They fill the controller's fields with what they create and connect buttons
 * to its methods. Object names and label texts matter, since Host's click and show find and print
 * by them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code because Unity scenes can't load here: the objects the scripts
/// expect, with their names, tags, children, components, templates, field references and buttons
/// wired to the scripts' handlers. Blank placeholders stand for art and sounds.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Sets both how many level scenes Register adds and how many entries LevelManager.LevelList
    /// gets.
    /// </summary>
    public const int StoryLevels = 107;

    // Build order: level N at index N - 1 (Controller.nextLevel loads the index equal to the current
    // level's number), Congratulations right after the last level, then the rest.
    public static void Register()
    {
        for (int n = 1; n <= StoryLevels; n++)
        {
            // A for loop has one loop variable for the whole loop, so capturing n directly would
            // make every scene build level 108. The copy gives each lambda its own number.
            int level = n;
            // Each scene's name is its number as text, such as "12".
            Engine.AddScene(level.ToString(), () => Level(level));
        }
        Engine.AddScene("Congratulations", Congratulations);
        Engine.AddScene("Logo", Logo);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Levels", Levels);
        Engine.AddScene("Shop", Shop);
        Engine.AddScene("Challenge", Challenge);
    }

    /// <summary>
    /// The tag is set only when given. SetParent keeps local values, and the local position is then
    /// set, so x and y are relative to the parent, or to the world when there is none.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Canvas()
    {
        // Centred on the screen, so its children's local coordinates are pixel offsets from the
        // centre, which Host's OnScreen measures from.
        var ui = Obj("UI", null, Screen.width / 2f, Screen.height / 2f);
        ui.AddComponent<Canvas>();
        return ui;
    }

    /// <summary>
    /// The text defaults to empty, and show skips empty texts until a script fills them.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "", float x = 0, float y = 0)
    {
        var t = Obj(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// With no sprite name, Image.sprite stays null and show prints the picture without "=name".
    /// </summary>
    static GameObject Picture(string name, GameObject parent, float x = 0, float y = 0, string sprite = null)
    {
        var go = Obj(name, parent, x, y);
        go.AddComponent<Image>().sprite = sprite == null ? null : new Sprite(sprite);
        return go;
    }

    /// <summary>
    /// A null onClick leaves the button to be wired later. A null label adds no Text child, while
    /// "" adds an empty one a script can fill; Click can also find a button by that child's text.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action onClick, string label = null, float x = 0, float y = 0)
    {
        var go = Picture(name, parent, x, y);
        var button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        if (label != null) Label("Text", go, label);
        return go;
    }

    static void Logo()
    {
        var ui = Canvas();
        var logo = Obj("LogoController").AddComponent<LogoController>();
        // Each piece uses a sprite of its own name, so show prints it plainly.
        GameObject Piece(string name, float x, float y) => Picture(name, ui, x, y, name);
        // Nine pieces in three rows of three, 50 apart, starting at x -300, -100 and 100.
        logo.four1 = Piece("four1", -300, 0);
        logo.four2 = Piece("four2", -250, 0);
        logo.four3 = Piece("four3", -200, 0);
        logo.seven11 = Piece("seven11", -100, 0);
        logo.seven12 = Piece("seven12", -50, 0);
        logo.seven13 = Piece("seven13", 0, 0);
        logo.seven21 = Piece("seven21", 100, 0);
        logo.seven22 = Piece("seven22", 150, 0);
        logo.seven23 = Piece("seven23", 200, 0);
        logo.background = Picture("background", ui, 0, 0, "menuBackground").GetComponent<Image>();
    }

    static void Menu()
    {
        var ui = Canvas();
        var go = Obj("MenuController");
        go.AddComponent<AudioSource>();
        var menu = go.AddComponent<MenuController>();
        menu.clouds = new[] { new Sprite("cloud1"), new Sprite("cloud2"), new Sprite("cloud3"), new Sprite("cloud4") };
        menu.SoundOnSprite = new Sprite("soundOn");
        menu.SoundOffSprite = new Sprite("soundOff");
        menu.ChallengeOpenSprite = new Sprite("challengeOpen");
        menu.VibrateOnSprite = new Sprite("vibrateOn");
        menu.VibrateOffSprite = new Sprite("vibrateOff");
        menu.buttonClick = new AudioClip("buttonClick");

        menu.mountains = Picture("mountains", ui);
        menu.holm = Picture("holm", ui);
        menu.tree1 = Picture("tree1", ui);
        menu.tree2 = Picture("tree2", ui);
        menu.sun = Picture("sun", ui);
        menu.cloud1 = Picture("cloud1", ui);
        menu.cloud2 = Picture("cloud2", ui);
        menu.swing = Picture("swing", ui);
        menu.theball = Picture("theball", ui);

        // These carry the texts Play and Challenge, so "click Play" and "click Challenge" reach
        // them by text.
        menu.playLevel = Button("playLevel", ui, menu.loadLevel, "Play");
        menu.playChallenge = Button("playChallenge", ui, menu.loadChallenge, "Challenge");
        menu.openChallenge = Label("openChallenge", ui, "", 169.5f, -100).gameObject;
        menu.afterChallenge = Label("afterChallenge", ui, "", 169.5f, -130).gameObject;
        Button("levelsButton", ui, menu.levelListButton, "Levels", 0, -400);
        menu.lookButton = Button("lookButton", ui, menu.loadShop, "Shop");
        // No handler is attached to adfreeButton.
        menu.adfreeButton = Button("adfreeButton", ui, null);
        menu.leaderboardButton = Button("leaderboardButton", ui, menu.openLeaderBoard);
        menu.soundButton = Button("soundButton", ui, menu.changeSound);
        menu.vibrateButton = Button("vibrateButton", ui, menu.changeVibrate);
        menu.vibrateButton.GetComponent<Image>().sprite = menu.VibrateOnSprite;
        Button("privacyButton", ui, menu.privacyPolicy, null, 800, -480);
        // The two voskl pictures are children of lookButton and playChallenge, at (40, 40) from
        // their centres, so show lists them inside those buttons.
        menu.voskl = Picture("voskl", menu.lookButton, 40, 40, "voskl");
        menu.voskl2 = Picture("voskl2", menu.playChallenge, 40, 40, "voskl");

        menu.moneyText = Label("moneyText", ui).gameObject;
        menu.moneySign = Picture("moneySign", ui);
        menu.starText = Label("starText", ui).gameObject;
        menu.starSign = Picture("starSign", ui);
        menu.specialText = Label("specialText", ui).gameObject;
        menu.specialSign = Picture("specialSign", ui);

        menu.ratePanel = Picture("ratePanel", ui);
        menu.rateText = Label("rateText", menu.ratePanel, "", 0, 100).gameObject;
        menu.rateLaterButton = Button("rateLaterButton", menu.ratePanel, menu.LaterButton, "", -200, -100);
        menu.rateNeverButton = Button("rateNeverButton", menu.ratePanel, menu.NeverButton, "", 0, -100);
        menu.rateButton = Button("rateButton", menu.ratePanel, menu.RateButton, "", 200, -100);
    }

    static void Levels()
    {
        var ui = Canvas();
        var go = Obj("LevelManager");
        go.AddComponent<AudioSource>();
        var manager = go.AddComponent<LevelManager>();
        manager.buttonClickSound = new AudioClip("buttonClick");
        manager.goldStar = new Sprite("goldStar");
        manager.specialStar = new Sprite("specialStar");
        // One entry per story level, with LevelText "1" to "107".
        manager.LevelList = Enumerable.Range(1, StoryLevels).Select(n => new LevelManager.Level { LevelText = n.ToString() }).ToList();

        // The LevelButton template has no parent and no handler; it carries the LevelButton tag
        // plus a text, three grey stars and a grey special picture.
        var template = Engine.Template(Button("LevelButton", null, null));
        template.tag = "LevelButton";
        var levelButton = template.AddComponent<LevelButton>();
        levelButton.LevelText = Label("LevelText", template);
        levelButton.star1 = Picture("star1", template, -20, -30, "greyStar").GetComponent<Image>();
        levelButton.star2 = Picture("star2", template, 0, -30, "greyStar").GetComponent<Image>();
        levelButton.star3 = Picture("star3", template, 20, -30, "greyStar").GetComponent<Image>();
        levelButton.special = Picture("special", template, 0, 30, "greySpecial").GetComponent<Image>();
        manager.levelButton = template;

        manager.panel = Picture("panel", ui);
        manager.Spacer = Obj("Spacer", manager.panel).transform;
        manager.homeButton = Button("homeButton", ui, manager.homeButtonClick);
    }

    static void Shop()
    {
        var ui = Canvas();
        var go = Obj("ShopController");
        go.AddComponent<AudioSource>();
        var shop = go.AddComponent<ShopControllerScript>();
        shop.buttonClickSound = new AudioClip("buttonClick");
        shop.clothSound = new AudioClip("cloth");
        shop.buySound = new AudioClip("buy");
        shop.closeSkin = new Sprite("closed");
        shop.panel1 = Picture("panel1", ui);
        shop.panel2 = Picture("panel2", ui);
        shop.panel3 = Picture("panel3", ui);
        shop.homeButton = Button("homeButton", ui, shop.homeButtonClick);
        shop.moneyTextObj = Label("moneyText", ui).gameObject;
        shop.moneyText = shop.moneyTextObj.GetComponent<Text>();
        shop.starTextObj = Label("starText", ui).gameObject;
        shop.specialTextObj = Label("specialText", ui).gameObject;
        shop.moneyEmb = Picture("moneyEmb", ui);
        shop.starEmb = Picture("starEmb", ui);
        shop.specialEmb = Picture("specialEmb", ui);

        // An outfit button is named by its outfit id; a star or special one holds the total that
        // unlocks it in its StarCount text.
        GameObject Outfit(int id, GameObject panel, int index, int columns)
        {
            // Columns are centred around zero. With 4 columns, index 5 gives 5 % 4 - 2 = -1, so x
            // is -60, and row 5 / 4 = 1, so y is 350 - 70 = 280. With 6 columns, x runs from -180
            // to 120.
            var b = Button(id.ToString(), panel, null, "", (index % columns - columns / 2) * 60, 350 - index / columns * 70);
            // The handler passes this outfit's own Button component to shop.buttonClick.
            b.GetComponent<Button>().onClick.AddListener(() => shop.buttonClick(b.GetComponent<Button>()));
            return b;
        }
        // Outfits 1 to 20, in four columns on panel1.
        shop.buttons = Enumerable.Range(1, 20).Select(id => Outfit(id, shop.panel1, id - 1, 4)).ToArray();
        // Each outfit button then holds two texts: the empty Text from Button and a Price label 25
        // below.
        shop.prices = shop.buttons.Select(b => Label("Price", b, "", 0, -25)).ToArray();
        GameObject Unlockable(int id, GameObject panel, int index, int columns, int total)
        {
            var b = Outfit(id, panel, index, columns);
            // StarCount sits where Price does on panel1's buttons, with an outfit picture named
            // "outfit" plus the id above it.
            Label("StarCount", b, total.ToString(), 0, -25);
            Picture("Image", b, 0, 10, "outfit" + id);
            return b;
        }
        // Ids 21 to 80 in six columns, unlocked at totals 200, 202, up to 318.
        shop.starButtons = Enumerable.Range(0, 60).Select(i => Unlockable(21 + i, shop.panel2, i, 6, 200 + 2 * i)).ToArray();
        // Ids 81 to 120 in four columns, unlocked at totals 10, 12, up to 88.
        shop.specialButtons = Enumerable.Range(0, 40).Select(i => Unlockable(81 + i, shop.panel3, i, 4, 10 + 2 * i)).ToArray();
    }
}
