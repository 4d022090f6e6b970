/*
 * Runs the Challenge scene through a test host and checks scrolling and scoring, bonuses, flyers,
 * the turn push, pause, the paid and ad continues, end-of-run rewards and a long run. Challenge
 * opens the scene with lastLevel 5 plus any given preferences, runs 80 frames and taps once. Each
 * test then steers the ball by its position or body type, and reads the score text, the saved
 * preferences and the screen that Do returns. Scroll leaves the ball at rest past x = 50 for one
 * frame, so the asserts expect the world to shift back by that overshoot and the score to grow by
 * it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests
{
    static Game Challenge(params (string, int)[] prefs)
    {
        var game = Game.At("Challenge", prefs.Prepend(("lastLevel", 5)).ToArray());
        game.Frames(80);
        game.Do("tap 1000 1000");
        return game;
    }

    // The ball passes x = 50 by the given distance in one frame; the world scrolls back by it.
    static void Scroll(Game game, float distance)
    {
        Game.Ball.transform.position = new Vector3(50 + distance, 0, 0);
        // With the velocity zeroed, only gravity moves the ball in that frame, and only along y,
        // so x overshoots 50 by exactly the given distance.
        Game.Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        game.Frames(1);
    }

    static void Die(Game game)
    {
        // A DistanceJoint2D would pull the ball back within its distance of the anchor in the next
        // physics step, so the tap comes first while one is attached.
        if (Game.Ball.GetComponent<DistanceJoint2D>()) game.Do("tap 1000 1000");
        Game.Ball.transform.position = new Vector3(0, -110, 0);
        // The panel counts as shown once its local y is above -10. The final score appearing
        // instead means no continue was offered. The wait is at most 300 frames.
        Assert.True(game.Until(() => Game.Find("ContinuePanel") && Game.Find("ContinuePanel").transform.localPosition.y > -10
            || Game.Find("yourScore"), 300));
    }

    static string Score => Game.Text("highscoreText");

    [Fact]
    public void TheWorldScrollsAsTheBallPassesXFiftyAndTheScoreIsTheDistance()
    {
        using var game = Challenge();
        game.TapWorld(60, 90);
        // The tap at world (60, 90) starts the run, and the wait ends once the ball has reached
        // about x = 50 and the score is no longer 0.
        Assert.True(game.Until(() => Game.Ball.transform.position.x >= 49.99f && Score != "0", 300));
        Scroll(game, 400);
        Assert.Equal(50, Game.Ball.transform.position.x, 3);
        Assert.True(game.Until(() => Engine.Objects.Any(o => o.tag == "Enemy" && o.name.EndsWith("(Clone)")), 120));
        var obstacle = Engine.Objects.First(o => o.tag == "Enemy" && o.name.EndsWith("(Clone)") && o.transform.position.z == 0);
        float x = obstacle.transform.position.x;
        int score = int.Parse(Score);
        Scroll(game, 30);
        // Worked case: after a 30 overshoot, an obstacle at x moves to x - 30 and a score of s
        // reads s + 30.
        Assert.Equal(x - 30, obstacle.transform.position.x, 2);
        Assert.Equal(score + 30, int.Parse(Score));
        Assert.NotNull(Engine.Objects.FirstOrDefault(o => o.name == "Bonus200(Clone)"));
    }

    [Theory]
    [InlineData(1500, "Bonus200(Clone)")]
    [InlineData(2500, "Bonus500(Clone)")]
    [InlineData(6000, "Bonus1000(Clone)")]
    public void ABonusWorthMoreIsOfferedAsTheScoreGrowsAndAddsItsPoints(int distance, string bonus)
    {
        using var game = Challenge();
        Scroll(game, distance);
        // A static body has its velocity zeroed and is skipped by the physics step, so the ball
        // waits in place for up to 120 frames while the bonus spawns.
        Game.Ball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        Assert.True(game.Until(() => Engine.Objects.Any(o => o.name == bonus), 120));
        int score = int.Parse(Score);
        var found = Engine.Objects.First(o => o.name == bonus);
        // Once it is dynamic again, the ball overlaps the bonus moved onto it, and two frames
        // later the bonus's ScoreScript.score has been added to the score.
        Game.Ball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        found.transform.position = Game.Ball.transform.position;
        game.Frames(2);
        Assert.Equal(score + found.GetComponent<ScoreScript>().score, int.Parse(Score));
    }

    [Fact]
    public void BirdsAndBalloonsFlyAtTheirSpeedAndGoAtTheirFinish()
    {
        using var game = Challenge();
        // A disabled collider is left out of the overlap checks, so flyers cannot meet the ball.
        Game.Ball.GetComponent<Collider2D>().enabled = false;
        Scroll(game, 400);
        Assert.True(game.Until(() => Game.Live<FlyingObject>() != null, 120));
        var flyer = Game.Live<FlyingObject>();
        float x = flyer.transform.position.x;
        game.Frames(1);
        // A flyer moves by its speed each frame, from x to x + speed after one frame.
        Assert.Equal(x + flyer.speed, flyer.transform.position.x, 3);
        flyer.transform.position = new Vector3(flyer.finishDistance, 0, 0);
        for (int i = 0; i < 60 && flyer; i++) Scroll(game, 20);
        Assert.False(flyer);

        // Two at their finish in the same pass both go, and the run goes on without errors.
        FlyingObject[] Flyers() => Engine.Objects.Select(o => o.GetComponent<FlyingObject>()).Where(f => f != null).ToArray();
        Assert.True(game.Until(() => { Scroll(game, 20); return Flyers().Length == 2; }, 100));
        var two = Flyers();
        // Both flyers are put back at their finish on each pass until either is gone. The next 60
        // passes then give the other time to go as well.
        for (int i = 0; i < 60 && two.All(f => f); i++)
        {
            foreach (var f in two) f.transform.position = new Vector3(f.finishDistance, 0, 0);
            Scroll(game, 20);
        }
        for (int i = 0; i < 60; i++) Scroll(game, 20);
        Assert.True(two.All(f => !f));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void TurnGivesOnePushAndHidesItsButton()
    {
        using var game = Challenge();
        Vector2 before = Game.Ball.GetComponent<Rigidbody2D>().velocity;
        game.Do("click turnButton");
        Vector2 after = Game.Ball.GetComponent<Rigidbody2D>().velocity;
        // One click raises the x velocity by more than 100, sets the Turn preference to 0 and
        // leaves no turnButton to click.
        Assert.True(after.x - before.x > 100);
        Assert.Equal(0, Game.Pref("Turn"));
        Assert.Contains("no button turnButton", game.Do("click turnButton"));
    }

    [Fact]
    public void PauseBanksTheRunsCoinsAndGoesToTheMenu()
    {
        using var game = Challenge(("Money", 100));
        Scroll(game, 300);
        Assert.Contains("scene: Menu", game.Do("click pauseButton"));
        // Worked case: 100 coins plus a 300 point run give 400.
        Assert.Equal(400, Game.Pref("Money"));
    }

    [Fact]
    public void ADeathOffersAContinueThatTwoTapsPlaceAndASecondDeathEndsTheRun()
    {
        using var game = Challenge(("Money", 1000), ("Highscore", 50));
        Scroll(game, 123);
        Die(game);
        string screen = game.Do("show");
        // 123 points cost 180 coins, that is 12 tens at 15 each, and 1000 - 180 leaves the 820
        // checked below.
        Assert.Contains("[continueMoneyButton \"Continue\" \"180\"]", screen);
        Assert.Contains("[continueAdButton \"Continue\"]", screen);
        game.Do("click continueMoneyButton");
        Assert.Equal(820, Game.Pref("Money"));
        Assert.Null(Game.Ball);
        // The first tap after paying places no ball. The second tap puts the ball at the tapped
        // point, and a frame later the rope's anchor is at the first tap.
        game.TapWorld(20, 80);
        Assert.Null(Game.Ball);
        game.TapWorld(0, 40);
        Assert.Equal(new Vector3(0, 40, 0), Game.Ball.transform.position);
        game.Frames(1);
        Assert.Equal(new Vector2(20, 80), Game.Ball.GetComponent<DistanceJoint2D>().connectedAnchor);

        Die(game);
        Assert.True(game.Until(() => Game.Find("yourScore") != null, 300));
        Assert.Contains("yourScore: \"123\"", game.Do("show"));
        Assert.Equal(123, Game.Pref("Highscore"));
        Assert.Contains("score YOUR_LEADERBOARD_ID 123", Social.Reported);
        Assert.Contains("scene: Menu", game.Do("click homeButton"));
        // Worked case: the run's 123 points replace the Highscore of 50 and are added to the 820
        // coins, giving 943.
        Assert.Equal(943, Game.Pref("Money"));

        Engine.Start("Challenge");
        game.Frames(80);
        Assert.Equal(("123", System.Environment.UserName), (Game.Text("recordScore"), Game.Text("recordName")));
        // After a fresh start the record shows 123 and the user's name, and its flag stands at x =
        // 123 + 116.
        Assert.Equal(123 + 116, Game.Find("highscoreFlag").transform.position.x);
    }

    [Theory]
    [InlineData(100, 150, true)]
    [InlineData(100, 149, false)]
    [InlineData(5, 50, true)]
    [InlineData(5, 49, false)]
    public void TheContinueCostsFifteenCoinsPerTenPointsAndIsHiddenWhenShort(int distance, int money, bool offered)
    {
        using var game = Challenge(("Money", money));
        Scroll(game, distance);
        Die(game);
        Assert.Equal(offered, game.Do("show").Contains("continueMoneyButton"));
        if (!offered) return;
        game.Do("click continueMoneyButton");
        // Paying exactly the price leaves 0 coins: 150 for 100 points, and still 50 for 5 points.
        Assert.Equal(0, Game.Pref("Money"));
    }

    [Fact]
    public void TheAdContinuesTooAndTheCountdownsEndClosesTheCurtain()
    {
        using var game = Challenge();
        Die(game);
        game.Do("click continueAdButton");
        Assert.Contains("[ads] show rewardedVideo: finished", game.Log.ToString());
        Assert.Contains("educationPhrase: \"Tap where the rope should hold\"", game.Do("frames 30", "show"));
        Assert.Null(Game.Find("ContinuePanel"));

        using var again = Challenge();
        Die(again);
        // Without a click, the countdown runs out within 360 frames and the final score shows.
        Assert.True(again.Until(() => Game.Find("yourScore") != null, 6 * 60));
    }

    [Fact]
    public void DoubleByAdDoublesWhatRestartBanks()
    {
        using var game = Challenge(("Money", 0));
        Scroll(game, 3100);
        Die(game);
        Assert.True(game.Until(() => Game.Find("yourScore") != null, 6 * 60));
        Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_4 100", Social.Reported);
        Assert.DoesNotContain("achievement YOUR_ACHIEVEMENT_ID_5 100", Social.Reported);
        // 3100 points doubled show 6200 and the button disappears. Restart then banks 6200 coins,
        // while Highscore keeps 3100.
        Assert.Contains("yourScore: \"6200\"", game.Do("click doubleButton", "show"));
        Assert.DoesNotContain("doubleButton", game.Do("show"));
        Assert.Contains("scene: Challenge", game.Do("click restartButton"));
        Assert.Equal(6200, Game.Pref("Money"));
        Assert.Equal(3100, Game.Pref("Highscore"));
    }

    [Fact]
    public void ALongRunGoesOnWithoutErrorsAndObstaclesComeCloserTogether()
    {
        using var game = Challenge();
        Game.Ball.GetComponent<Collider2D>().enabled = false;
        var seen = new System.Collections.Generic.HashSet<GameObject>();
        int[] spawned = new int[4];
        for (int i = 0; i < 2400; i++)
        {
            Scroll(game, 5);
            // Each obstacle is counted once, in the quarter of the 2400 scrolls in which it first
            // appears, since i / 600 runs from 0 to 3.
            foreach (var o in Engine.Objects.Where(o => o.name == "Circle(Clone)" || o.name == "Square(Clone)" || o.name == "Triangle(Clone)"))
                if (seen.Add(o)) spawned[i / 600]++;
        }
        Assert.Equal(12000, int.Parse(Score));
        Assert.True(spawned[3] > spawned[0]);
        Assert.Equal(0, Engine.Errors);
    }
}
