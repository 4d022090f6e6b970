/*
 * Makes the world objects for the playing scenes. Body, Decor, Enemy, Gravity and Flag build
 * sprites, colliders and labelled markers. Play assembles everything Level and Challenge share and
 * hands back the Controller, plus the player through an out parameter. Level and Congratulations
 * then add their own content. Objects wait in the Controller's, player's and scripts' fields, and
 * objects meant to be copied go through Engine.Template.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The playing scenes: what a story level and the challenge share (camera, the Controller with its
/// screen, the player, templates and scenery), the story levels, and the Congratulations scene.
/// The world is about 384 x 216 units around the camera at (0, 0).
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Scales by sx and sy, takes a sprite named after the object, and adds exactly one 2D
    /// collider: a circle when circle is set, otherwise a box.
    /// </summary>
    static GameObject Body(string name, GameObject parent, float x, float y, float sx, float sy, string tag = null, bool circle = false)
    {
        var go = Obj(name, parent, x, y, tag);
        go.transform.localScale = new Vector3(sx, sy, 1);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        if (circle) go.AddComponent<CircleCollider2D>();
        else go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>
    /// Like Body but with one uniform scale and no collider, so the object only draws.
    /// </summary>
    static GameObject Decor(string name, GameObject parent = null, float x = 0, float y = 0, float scale = 1)
    {
        var go = Obj(name, parent, x, y);
        go.transform.localScale = new Vector3(scale, scale, 1);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return go;
    }

    /// <summary>
    /// Numbering starts at 1: Sprites("tree", 3) gives tree1, tree2 and tree3.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(1, count).Select(i => new Sprite(name + i)).ToArray();

    // An obstacle with eyes: EyeCircleLeft/LeftPupil and EyeCircleRight/RightPupil.
    static GameObject Enemy(string name, float x, float y, float scale, bool circle)
    {
        // Tagged Enemy and given a Mover. The eyes are children, so their numbers are local: x
        // ±0.18, y 0.2, scale 0.2 of the enemy, with each pupil half the size of its eye.
        var enemy = Body(name, null, x, y, scale, scale, "Enemy", circle);
        enemy.AddComponent<Mover>();
        foreach (string side in new[] { "Left", "Right" })
        {
            var eye = Decor("EyeCircle" + side, enemy, side == "Left" ? -0.18f : 0.18f, 0.2f, 0.2f);
            Decor(side + "Pupil", eye, 0, 0, 0.5f);
        }
        return enemy;
    }

    static GameObject Gravity(float x, float y)
    {
        // Tagged Gravity, with a 40 x 30 sprite size and a GravityBoard. The board gets a prop
        // object, a sled, the sprites pyl1 to pyl3 and a pyl template.
        var zone = Decor("Gravity", null, x, y);
        zone.tag = "Gravity";
        zone.GetComponent<SpriteRenderer>().sprite.size = new Vector2(40, 30);
        var board = zone.AddComponent<GravityBoard>();
        board.prop = Obj("prop", zone);
        board.sled = Decor("sled", zone);
        board.pyls = Sprites("pyl", 3);
        board.pyl = Engine.Template(Decor("pyl"));
        return zone;
    }

    // The flags and the height mark hold a Canvas whose children 0 and 1 are texts.
    static GameObject Flag(string name, float x, float y, string first, string second)
    {
        // The Canvas sits one unit above the flag in the flag's local units, and the second text
        // half a unit below the first.
        var flag = Decor(name, null, x, y, 10);
        var canvas = Obj("Canvas", flag, 0, 1);
        canvas.AddComponent<Canvas>();
        Label(first, canvas);
        Label(second, canvas, "", 0, -0.5f);
        return flag;
    }

    /// <summary>
    /// What a story level and the challenge share. Objects that look the player up when they
    /// start (portals, gravity zones) must be made before this, because the Controller hides the
    /// player until the intro has faded in.
    /// </summary>
    static Controller Play(bool story, out ThrowTheHook player)
    {
        // Tagged MainCamera so Camera.main finds it. It sits at z -10, looking at the origin where
        // the world is centred.
        var camera = Obj("Main Camera", null, 0, 0, "MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();

        var skins = Obj("Skins").AddComponent<SkinScripts>();
        // 120 skin sprites, skin1 to skin120.
        skins.skins = Sprites("skin", 120);

        // The UI root, centred on the screen; every Canvas position below is in pixels from that
        // centre.
        var ui = Canvas();
        var go = Obj("Controller");
        go.AddComponent<AudioSource>();
        var c = go.AddComponent<Controller>();
        c.IsStory = story;
        c.Star1 = 6;
        c.Star2 = 4;
        c.Star3 = 2;
        c.backgroundImage = Picture("backgroundImage", ui).GetComponent<Image>();
        c.UICanvas = Obj("UICanvas", ui);
        c.ScoreText = Label("ScoreText", c.UICanvas, "", -760, 480);
        c.highscoreText = Label("highscoreText", c.UICanvas).gameObject;
        c.moneySign = Picture("moneySign", c.UICanvas);
        c.actionPanel = Obj("actionPanel", c.UICanvas);
        Button("pauseButton", c.actionPanel, c.pause, null, 0, 0);
        // The turn button gets no handler here because the player does not exist yet; player.turn
        // is added once it does.
        c.TurnObject = Button("turnButton", c.actionPanel, null, null, 200, 0);
        c.skipButton = Button("skipButton", c.UICanvas, c.iWantAdToSkip, "", 888, 772);

        // The death, game and start phrases begin at x -1600 and the record phrase at x 1489.
        // These are beyond the 1170 half-width that Host treats as on screen, so show lists them
        // only after they are moved in.
        c.supportDeathPhraseText = Label("deathPhrase", ui, "", -1600, 800).gameObject;
        c.supportGamePhraseText = Label("gamePhrase", ui, "", -1600, 800).gameObject;
        c.supportRecordPhraseText = Label("recordPhrase", ui, "", 1489, -355).gameObject;
        c.supportHighPhraseText = Label("heightPhrase", ui, "", 0, -730).gameObject;
        c.supportStartPhraseText = Label("startPhrase", ui, "", -1600, 0).gameObject;

        // The curtain turns in from -180 degrees around the screen's bottom-left corner.
        c.gameOverKulis = Obj("gameOverKulis", ui, -960, -540);
        // Children are placed in the curtain's turned frame. While it is at -180 degrees,
        // youEarned at (960, 740) lies at (-1920, -1280) from the screen centre, off screen; at 0
        // degrees it sits at (0, 200).
        c.gameOverKulis.transform.localRotation = Quaternion.Euler(0, 0, -180);
        c.youEarned = Obj("youEarned", c.gameOverKulis, 960, 740);
        Label("youEarnedText", c.youEarned);
        c.yourScore = Label("yourScore", c.gameOverKulis, "", 960, 660).gameObject;
        c.congratsNewRecord = Obj("congratsNewRecord", c.gameOverKulis, 960, 860);
        Label("newRecordText", c.congratsNewRecord);
        c.doubleButton = Button("doubleButton", c.gameOverKulis, c.iWantAdToDouble, "", 760, 480);
        // continueButton gets no handler here, unlike the other three curtain buttons.
        c.continueButton = Button("continueButton", c.gameOverKulis, null, "", 1160, 480);
        c.restartButton = Button("restartButton", c.gameOverKulis, c.Restart, null, 860, 340);
        c.homeButton = Button("homeButton", c.gameOverKulis, c.Home, null, 1060, 340);

        // Both record flags start at x 1000, well right of the view about 384 units wide; the
        // height mark starts at (0, 94).
        c.highscoreFlag = Flag("highscoreFlag", 1000, -84, "recordName", "recordScore");
        c.worldHighscoreFlag = Flag("worldHighscoreFlag", 1000, -80, "worldName", "worldScore");
        c.yourRecord_YOUR = Obj("YOUR", c.highscoreFlag);
        Label("yourRecord_YOURText", c.yourRecord_YOUR);
        c.yourRecord_RECORD = Obj("RECORD", c.highscoreFlag);
        Label("yourRecord_RECORDText", c.yourRecord_RECORD);
        c.worldRecord_WORLD = Obj("WORLD", c.worldHighscoreFlag);
        Label("worldRecord_WORLDText", c.worldRecord_WORLD);
        c.worldRecord_RECORD = Obj("RECORD", c.worldHighscoreFlag);
        Label("worldRecord_RECORDText", c.worldRecord_RECORD);
        c.heightMark = Flag("heightMark", 0, 94, "height", "unused");

        // Walls sit at x ±200, about the edges of the view, and are 650 tall; both are tagged
        // SafeWall.
        c.LeftWall = Body("LeftWall", null, -200, 0, 20, 650, "SafeWall");
        c.RightWall = Body("RightWall", null, 200, 0, 20, 650, "SafeWall");
        c.sun = Decor("sun", null, -224.8f, 43.1f, 20);
        c.cloud1 = Decor("cloud1", null, 236.5f, 55.1f, 30);
        c.cloud2 = Decor("cloud2", null, -250, 16.1f, 30);
        c.cloudBack = Decor("cloudBack", null, 0, 0, 60);
        c.cloudForward = Decor("cloudForward", null, 0, 0, 60);

        var tree = Engine.Template(Decor("tree", null, 0, 0, 30));
        var creator = tree.AddComponent<Creator>();
        // The ten sprites tree1 to tree10 go in order into the Creator fields tree1 to tree10 on
        // the tree template.
        Sprite[] trees = Sprites("tree", 10);
        (creator.tree1, creator.tree2, creator.tree3, creator.tree4, creator.tree5) = (trees[0], trees[1], trees[2], trees[3], trees[4]);
        (creator.tree6, creator.tree7, creator.tree8, creator.tree9, creator.tree10) = (trees[5], trees[6], trees[7], trees[8], trees[9]);
        c.prefabTree = tree;
        var hill = Engine.Template(Decor("hill", null, 0, 0, 40));
        var holm = hill.AddComponent<HolmCreator>();
        // The five sprites hill1 to hill5 go in order into holm1 to holm5.
        Sprite[] hills = Sprites("hill", 5);
        (holm.holm1, holm.holm2, holm.holm3, holm.holm4, holm.holm5) = (hills[0], hills[1], hills[2], hills[3], hills[4]);
        c.prefabMountain = hill;
        c.prefabMountains = Engine.Template(Decor("mountains", null, 0, 0, 100));
        var piece = Decor("DeathPiece");
        piece.AddComponent<DeathPieceController>();
        // Kept as an inactive object, as Inactive does, instead of going through Engine.Template.
        piece.SetActive(false);
        c.prefabDeathPiece = piece;

        c.buttonClickSound = new AudioClip("buttonClick");
        c.highscoreSound = new AudioClip("highscore");
        c.praiseSound = new AudioClip("praise");
        c.kulisMusic = new AudioClip("curtain");
        // Seven clips named death0 to death6, numbered from 0, unlike Sprites, which starts at 1.
        c.deathSound = Enumerable.Range(0, 7).Select(i => new AudioClip("death" + i)).ToArray();

        // The player: it starts on a rope to StartPoint.
        var start = Decor("StartPoint", null, -140, 70, 3);
        c.startPoint = start;
        // The ball starts at (-185, 60), left of StartPoint at (-140, 70) and inside the left
        // wall. The Player tag is how Host's show finds it and keeps it out of the sprite list.
        var ball = Body("Player", null, -185, 60, 8, 8, "Player", true);
        ball.AddComponent<AudioSource>();
        // Mass 1.6 and gravity scale 15.
        var body = ball.AddComponent<Rigidbody2D>();
        (body.mass, body.gravityScale) = (1.6f, 15);
        player = ball.AddComponent<ThrowTheHook>();
        player.Controller = go;
        player.StartPoint = start;
        player.Ball = new Sprite("Ball");
        player.BallBreake = new Sprite("BallBreake");
        (player.setHookSound, player.cutHookSound, player.jumpSound, player.portalSound, player.finishSound) =
            (new AudioClip("setHook"), new AudioClip("cutHook"), new AudioClip("jump"), new AudioClip("portal"), new AudioClip("finish"));
        var hook = Engine.Template(Obj("hook"));
        hook.AddComponent<RopeScript>();
        player.hook = hook;
        player.traceObject = Engine.Template(Decor("trace"));
        // With the player built, the turn button set up earlier gets its handler.
        c.TurnObject.GetComponent<Button>().onClick.AddListener(player.turn);
        // The pupils are children of the ball, so their x of ±0.2 and y of 0.1 are in the ball's
        // scaled local units.
        c.leftPupil = Decor("leftPupil", ball, -0.2f, 0.1f, 0.2f);
        c.rightPupil = Decor("rightPupil", ball, 0.2f, 0.1f, 0.2f);
        return c;
    }

    /// <summary>
    /// A story level: the ball starts on the left, the finish is on the right. Levels 1-6 teach
    /// through EducationScript.
    /// </summary>
    static void Level(int n)
    {
        // Made before Play, as its summary requires. Only the entry portal has iEnter set;
        // PortalEnd keeps the default.
        var portal = Body("Portal", null, -20, 95, 10, 10, "Portal", true);
        portal.AddComponent<PortalScript>().iEnter = true;
        Body("PortalEnd", null, 120, 40, 10, 10, "PortalEnd", true).AddComponent<PortalScript>();
        // Sets Horizontal, OnlyBottom and top to true and Force to 10.
        var zone = Gravity(60, 85).GetComponent<GravityBoard>();
        (zone.Horizontal, zone.OnlyBottom, zone.top, zone.Force) = (true, true, true, 10);

        var c = Play(true, out var player);
        var ui = GameObject.Find("UI");

        // This floor is 400 wide at y -106; the challenge's is 4000 wide at y -112.
        Body("Floor", null, 0, -106, 400, 4, "Pol");
        Body("Finish", null, 160, -35, 60, 110, "Finish");
        // The enemy's Mover goes between (20, -55) and (20, -80) at speed 0.02.
        var enemy = Enemy("Enemy", 20, -75, 24, true).GetComponent<Mover>();
        (enemy.isMove, enemy.MoveFrom, enemy.MoveTo, enemy.moveSpeed) = (true, new Vector2(20, -55), new Vector2(20, -80), 0.02f);
        Body("Jumper", null, -60, -100, 30, 4, "Jumper");
        var special = Body("SpecialStar", null, 0, 40, 20, 20, "Special", true);
        special.AddComponent<SpecialStarScript>().self = special;
        Decor("Podskazka", null, 0, 0, 100).AddComponent<PodskazkaScript>();

        // Starts at y -300, below the view, which reaches about 108 units from the centre.
        var winRect = Decor("WinRect", null, 150, -300, 10);
        var confetti = winRect.AddComponent<WinDetailScript>();
        (confetti.rect, confetti.star, confetti.circle, confetti.serp1, confetti.serp2) =
            (new Sprite("rect"), new Sprite("star"), new Sprite("circle"), new Sprite("serp1"), new Sprite("serp2"));

        // The finish panel stays hidden until the level is won.
        var panel = Obj("FinishPanel", ui);
        var round = panel.AddComponent<FinishRoundScript>();
        round.background = Picture("finishBackground", panel);
        round.praise = Label("praise", panel, "", 0, 200);
        round.star1 = Picture("star1", panel, -120, 80, "greyStar").GetComponent<Image>();
        round.star2 = Picture("star2", panel, 0, 100, "greyStar").GetComponent<Image>();
        round.star3 = Picture("star3", panel, 120, 80, "greyStar").GetComponent<Image>();
        round.special = Picture("special", panel, 0, -20, "greySpecial").GetComponent<Image>();
        round.goldStar = new Sprite("goldStar");
        round.specialStar = new Sprite("specialStar");
        Button("nextButton", panel, c.nextLevel, null, 200, -200);
        Button("restartButton", panel, c.Restart, null, 0, -200);
        Button("homeButton", panel, c.Home, null, -200, -200);
        // Switched off only after all its children exist. Both the Controller and, for levels 1 to
        // 6, the EducationScript point to this same panel.
        panel.SetActive(false);
        c.finishRoundUI = panel;

        // Only levels 1 to 6 get an EducationScript, and its educationNumber is the level's own
        // number.
        if (n <= 6)
        {
            var education = Obj("EducationCanvas").AddComponent<EducationScript>();
            education.educationNumber = n;
            education.phrase = Label("educationPhrase", ui).gameObject;
            education.finger = Decor("finger", null, 283, 0, 20);
            education.player = player.gameObject;
            education.finishRound = panel;
            education.fingerOn = new Sprite("fingerOn");
            education.fingerOff = new Sprite("fingerOff");
        }
    }

    /// <summary>
    /// Has no Canvas and no Controller, only a camera and a star template handed to the
    /// CongratulatorScript.
    /// </summary>
    static void Congratulations()
    {
        Obj("Main Camera", null, 0, 0, "MainCamera").AddComponent<Camera>();
        var star = Engine.Template(Decor("star", null, 0, 0, 20));
        Obj("Congratulator").AddComponent<CongratulatorScript>().star = star;
    }
}
