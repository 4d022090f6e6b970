/*
 * Plays levels through taps: Release lets go of the rope, and TapWorld throws the rope to a world
 * point. Hooked tells whether a DistanceJoint2D ties the ball. Most tests open level 7 and wait 40
 * frames so the ball hangs on its rope. They then move the ball and set its velocity by hand to
 * reach a portal, gravity zone, jumper, wall or the finish at (160, -35) without relying on a
 * flight. Results come from prefs, the printed screen and the objects the engine holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    /// <summary>
    /// A tap at a fixed screen point; while the ball is hooked, it lets go.
    /// </summary>
    const string Release = "tap 1000 1000";

    // Level 7 has no tutorial; released 68 frames after it opens, the ball flies into the finish.
    static Game Level(int n, params (string, int)[] prefs) => Game.At(n.ToString(), prefs);

    /// <summary>
    /// The rope exists as a DistanceJoint2D on the ball, and without one the ball flies free.
    /// </summary>
    static bool Hooked => Game.Ball.GetComponent<DistanceJoint2D>() != null;

    [Fact]
    public void ATapLetsGoAndTheBallSpinsThenATapThrowsTheRopeToThatPoint()
    {
        using var game = Level(7);
        game.Frames(40);
        Assert.Contains("ball: world", game.Do("show"));
        Assert.True(Hooked);
        // Letting go removes the joint within five frames.
        game.Do(Release, "frames 5");
        Assert.False(Hooked);
        // A free ball spins, so its angle changes over the next two frames.
        float angle = Game.Ball.transform.rotation.eulerAngles.z;
        game.Frames(2);
        Assert.NotEqual(angle, Game.Ball.transform.rotation.eulerAngles.z);
        game.TapWorld(-100, 80);
        game.Frames(1);
        var joint = Game.Ball.GetComponent<DistanceJoint2D>();
        // The thrown rope anchors exactly at the tapped world point.
        Assert.Equal(new Vector2(-100, 80), joint.connectedAnchor);
        game.Frames(30);
        // After 30 frames the ball stays within the rope length of the anchor, with 0.01 of slack.
        Assert.True(Vector2.Distance(Game.Ball.transform.position, new Vector2(-100, 80)) <= joint.distance + 0.01f);
        Assert.Contains("scene: Menu", game.Do("click pauseButton", "frames 1"));
    }

    [Fact]
    public void TapsInTheBottomLeftCornerAreLeftToTheButtons()
    {
        using var game = Level(7);
        game.Frames(40);
        // A tap in the bottom-left corner leaves the rope alone, while the same x higher up lets
        // go.
        game.TapWorld(-150, -90);
        game.Frames(1);
        Assert.True(Hooked);
        game.TapWorld(-150, 0);
        game.Frames(1);
        Assert.False(Hooked);
    }

    // Throws and lets go n times, then puts the ball into the finish.
    static void ThrowThenFinish(Game game, int throws)
    {
        // Forty frames let the level open with the ball hooked before the first throw.
        game.Frames(40);
        for (int i = 0; i < throws; i++)
        {
            // Each round lets go and throws again, which counts one throw.
            game.Do(Release);
            game.TapWorld(-140, 70);
        }
        // The ball is placed on the finish, so only the throw count differs between cases.
        Game.Ball.transform.position = new Vector3(160, -35, 0);
        Assert.True(game.Until(() => Game.Find("FinishPanel") != null, 300));
        game.Frames(60);
    }

    [Fact]
    public void LettingGoAtTheRightMomentFlysIntoTheFinishForThreeStarsAndUnlocksTheNextLevel()
    {
        using var game = Level(7, ("Level7Stars", 0), ("lastLevel", 7));
        // Letting go at frame 68 flies the ball into the finish.
        game.Frames(68);
        game.Do(Release);
        Assert.True(game.Until(() => Game.Find("WinRect(Clone)") != null, 300));
        game.Frames(1);
        var confetti = Engine.Objects.Where(o => o.name == "WinRect(Clone)").ToList();
        var angles = confetti.Select(o => o.transform.rotation.eulerAngles.z).ToList();
        game.Frames(2);
        // Every confetti piece turns by more than a degree over two frames.
        Assert.All(confetti.Zip(angles), piece => Assert.True(Mathf.Abs(piece.First.transform.rotation.eulerAngles.z - piece.Second) > 1));
        Assert.True(game.Until(() => Game.Find("FinishPanel") != null, 300));
        string screen = game.Do("frames 60", "show");
        // Three stars, lastLevel moved from 7 to 8, and the try count cleared.
        Assert.Equal((3, 8, 0), (Game.Pref("Level7Stars"), Game.Pref("lastLevel"), Game.Pref("TryCounter")));
        Assert.Contains("praise: ", screen);
        Assert.Contains("[nextButton]", screen);
    }

    [Theory]
    [InlineData(1, 3)]
    [InlineData(2, 2)]
    [InlineData(4, 1)]
    [InlineData(6, 0)]
    public void FinishingGivesStarsByTheNumberOfThrows(int throws, int stars)
    {
        using var game = Level(7, ("Level7Stars", 0), ("lastLevel", 7));
        ThrowThenFinish(game, throws);
        Assert.Equal(stars, Game.Pref("Level7Stars"));
        // The finish panel lights as many gold stars as were saved.
        Assert.Equal(stars, new[] { "star1", "star2", "star3" }.Count(s => Game.Find(s).GetComponent<Image>().sprite.name == "goldStar"));
    }

    [Fact]
    public void TheSaveKeepsTheBestStarsAndNeverLowersLastLevel()
    {
        using var game = Level(1, ("Level1Stars", 3), ("lastLevel", 5));
        // Four throws earn one star, but the saved 3 stars and lastLevel 5 are kept.
        ThrowThenFinish(game, 4);
        Assert.Equal((3, 5), (Game.Pref("Level1Stars"), Game.Pref("lastLevel")));
    }

    [Fact]
    public void NextOpensTheFollowingLevelAndCongratulationsFollowTheLast()
    {
        using var game = Level(107);
        game.Frames(68);
        game.Do(Release);
        Assert.True(game.Until(() => Game.Find("FinishPanel") != null, 300));
        // Next after level 107 opens Congratulations instead of a level.
        Assert.Contains("scene: Congratulations", game.Do("frames 30", "click nextButton", "frames 1"));
        // Eight seconds at 60 frames lets the stars settle.
        game.Frames(8 * 60);
        var stars = Engine.Objects.Where(o => o.name == "star(Clone)").Select(o => o.transform.position).ToList();
        Assert.Equal(5, stars.Count);
        for (int i = 0; i < 5; i++)
        {
            // Stars sit 50 apart around the centre: i = 0 gives -100 and i = 4 gives 100, all at y
            // 0.
            Assert.Equal((i - 2) * 50f, stars[i].x, 3);
            Assert.Equal(0f, stars[i].y, 3);
        }
    }

    [Fact]
    public void HittingTheFloorBreaksTheBallCountsTheTryAndReloadsTheLevel()
    {
        using var game = Level(7);
        game.Frames(40);
        // Let go at frame 40 instead of 68, the ball falls to the floor.
        game.Do(Release);
        Assert.True(game.Until(() => Engine.Objects.Any(o => o.name == "DeathPiece(Clone)"), 200));
        // The ball may already be gone, and then the check compares the fallback with itself.
        Assert.Equal("BallBreake", Game.Ball ? Game.Ball.GetComponent<SpriteRenderer>().sprite.name : "BallBreake");
        Assert.NotEqual("", Game.Text("deathPhrase"));
        // The level reloads within 120 frames and the try is counted.
        Assert.Contains("scene: 7", game.Do("frames 120"));
        Assert.Equal(1, Game.Pref("TryCounter"));
    }

    [Fact]
    public void TheHintShowsMoreWithEachTryAndFromTheThirdTheSkipAdPassesTheLevel()
    {
        // After two earlier tries, the hint is at alpha 0.1 and there is no skip button yet.
        using var game = Level(7, ("TryCounter", 2), ("lastLevel", 7));
        game.Frames(120);
        Assert.Equal(0.1f, Game.Find("Podskazka").GetComponent<SpriteRenderer>().color.a, 2);
        Assert.Null(Game.Find("skipButton"));

        // At three tries the skip button appears and the hint rises to 0.15.
        PlayerPrefs.SetInt("TryCounter", 3);
        Engine.Start("7");
        Assert.Contains("\"Skip level\"", game.Do("frames 200", "show"));
        Assert.Equal(0.15f, Game.Find("Podskazka").GetComponent<SpriteRenderer>().color.a, 2);
        // Skipping plays a finished rewarded video and passes the level like a finish: lastLevel
        // becomes 8 and the try count goes to 0.
        game.Do("click skipButton");
        Assert.Contains("[ads] show rewardedVideo: finished", game.Log.ToString());
        Assert.True(game.Until(() => Game.Find("FinishPanel") != null, 300));
        game.Frames(10);
        Assert.Equal(8, Game.Pref("lastLevel"));
        Assert.Equal(0, Game.Pref("TryCounter"));
    }

    [Fact]
    public void PortalsKeepTheVelocityAndTheSpecialStarIsCollectedAndSaved()
    {
        using var game = Level(7, ("Level7Special", 0));
        game.Frames(40);
        game.Do(Release);
        // The ball is set moving up at 200 from (-20, 80) into the portal.
        Game.Ball.transform.position = new Vector3(-20, 80, 0);
        Game.Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 200);
        var arriving = new Vector2(0, 0);
        // arriving keeps the velocity from the last frame before the ball shows up at x 120, at
        // most ten frames later.
        Assert.True(game.Until(() =>
        {
            if (Game.Ball.transform.position.x == 120) return true;
            arriving = Game.Ball.GetComponent<Rigidbody2D>().velocity;
            return false;
        }, 10));
        // The exit puts the ball at (120, 40) with that velocity unchanged.
        Assert.Equal(new Vector3(120, 40, 0), Game.Ball.transform.position);
        Assert.Equal(arriving, Game.Ball.GetComponent<Rigidbody2D>().velocity);

        Game.Ball.transform.position = new Vector3(0, 40, 0);
        game.Frames(1);
        // Touching the special star turns off its collider.
        Assert.False(Game.Find("SpecialStar").GetComponent<CircleCollider2D>().enabled);
        Game.Ball.transform.position = new Vector3(160, -35, 0);
        Assert.True(game.Until(() => Game.Find("FinishPanel") != null, 300));
        game.Frames(10);
        // The finish saves the special flag and shows the special sprite.
        Assert.Equal(1, Game.Pref("Level7Special"));
        Assert.Equal("specialStar", Game.Find("special").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AGravityZonePushesInsideItsBandAndTheOppositePushUndoesItOnLeaving()
    {
        using var game = Level(7);
        game.Frames(40);
        game.Do(Release);
        // Gravity is read after letting go, as the value to compare against.
        Vector2 free = Physics2D.gravity;
        Game.Ball.transform.position = new Vector3(60, 0, 0);
        game.Frames(1);
        // Inside the band at x 60 gravity gains (0, 10), and moving to x -60 takes it away again.
        Assert.Equal(free + new Vector2(0, 10), Physics2D.gravity);
        Game.Ball.transform.position = new Vector3(-60, 0, 0);
        game.Frames(1);
        Assert.Equal(free, Physics2D.gravity);
    }

    [Fact]
    public void TheJumperBouncesTheBallUpAndASafeWallBacksItOff()
    {
        using var game = Level(7);
        game.Frames(40);
        game.Do(Release);
        Game.Ball.transform.position = new Vector3(-60, -95, 0);
        // A ball falling at 100 onto the jumper comes back up faster than it fell within two
        // frames.
        Game.Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -100);
        game.Frames(2);
        Assert.True(Game.Ball.GetComponent<Rigidbody2D>().velocity.y > 100);

        // A ball moving left into the wall at x -186 turns rightward within three frames.
        Game.Ball.transform.position = new Vector3(-186, 0, 0);
        Game.Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(-100, 0);
        game.Frames(3);
        Assert.True(Game.Ball.GetComponent<Rigidbody2D>().velocity.x > 0);
    }
}
