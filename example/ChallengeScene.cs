/*
 * Builds the Challenge scene on top of what Play sets up for every playing scene. The Controller's
 * prefab slots get disabled obstacles, a disabled gravity zone, and Engine.Template copies of the
 * jumper and the two flyers, for the Controller to copy from later. The scene also gets a
 * 4000-wide floor and three trigger bonuses that report to the Controller. It then wires the
 * continue panel's buttons to the Controller's handlers and gives an education overlay the player
 * and its finger sprites.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // A plain inactive scene object that the Controller copies and activates.
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Gives the sprite a FlyingObject script after Decor and Engine.Template have made it, at
    /// scale 15 with no parent.
    /// </summary>
    static GameObject Flyer(string name)
    {
        var flyer = Engine.Template(Decor(name, null, 0, 0, 15));
        flyer.AddComponent<FlyingObject>();
        return flyer;
    }

    /// <summary>
    /// The endless challenge: the ball stays at x = 50 while the world scrolls past.
    /// </summary>
    static void Challenge()
    {
        var c = Play(false, out var player);
        var ui = GameObject.Find("UI");
        // Each obstacle is switched off right after being built, so none of them show until the
        // Controller makes an active copy; only the circle gets a circle collider.
        c.prefabSquare = Inactive(Enemy("Square", 0, 0, 40, false));
        c.prefabTriangle = Inactive(Enemy("Triangle", 0, 0, 40, false));
        c.prefabCircle = Inactive(Enemy("Circle", 0, 0, 40, true));
        // Enemy is asked for scale 1 here because the next line replaces the uniform scale with a
        // 160 x 20 bar.
        c.prefabPotolok = Inactive(Enemy("Potolok", 0, 0, 1, false));
        c.prefabPotolok.transform.localScale = new Vector3(160, 20, 1);
        c.prefabGravity = Inactive(Gravity(0, 0));
        var jumper = Engine.Template(Body("Jumper", null, 0, 0, 335, 10, "Jumper"));
        c.prefabJumper = jumper;
        c.prefabBirds = Flyer("Birds");
        c.prefabBaloon = Flyer("Baloon");
        Body("Floor", null, 0, -112, 4000, 4, "Pol");

        // One bonus is made per value, named Bonus200, Bonus500 and Bonus1000, each with its own
        // ScoreScript carrying that score.
        foreach (int score in new[] { 200, 500, 1000 })
        {
            // The bonuses start at y -1000, far below the world of about 216 units around the
            // camera. Making them triggers means they report overlaps rather than block.
            var bonus = Body("Bonus" + score, null, 0, -1000, 10, 10, null, true);
            bonus.GetComponent<Collider2D>().isTrigger = true;
            bonus.AddComponent<AudioSource>();
            var script = bonus.AddComponent<ScoreScript>();
            (script.score, script.controller, script.bonus) = (score, c.gameObject, new AudioClip("bonus"));
        }
        Decor("Arrow", null, 147.7f, 55, 10);

        var panel = Picture("ContinuePanel", ui);
        var cont = panel.AddComponent<ContinuePanelScript>();
        cont.controller = c.gameObject;
        cont.continueText = Label("continueText", panel, "", 0, 300).gameObject;
        cont.timer = Label("timer", panel, "", 0, 180).gameObject;
        cont.continueAdButton = Button("continueAdButton", panel, c.iWantAdToContinue, "", 0, 40);
        cont.continueMoneyButton = Button("continueMoneyButton", panel, c.spendMoneyToContinue, null, 0, -90);
        cont.continueMoneyTextCont = Label("Text", cont.continueMoneyButton).gameObject;
        cont.continueMoneyTextPrice = Label("Price", cont.continueMoneyButton, "", 0, -30).gameObject;
        cont.restartObj = Button("restartObj", panel, c.iDontWantAd, null, 0, -150);
        cont.restartText = Label("Text", cont.restartObj).gameObject;

        var education = Obj("EducationCanvas").AddComponent<EducationScript>();
        // 100 lies outside the numbers 1 to 6 that story levels pass, so the script can tell the
        // challenge apart from a story lesson.
        education.educationNumber = 100;
        education.phrase = Label("educationPhrase", ui).gameObject;
        education.finger = Decor("finger", null, 283, 0, 20);
        education.player = player.gameObject;
        education.fingerOn = new Sprite("fingerOn");
        education.fingerOff = new Sprite("fingerOff");
    }
}
