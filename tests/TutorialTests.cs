/*
 * Checks the tutorial steps of levels 1 to 6. The hint in educationPhrase slides in and out, read
 * from its local x. In the hold steps the ball is frozen as a Static body until the right tap.
 * Each test opens its level through Game.At and times the release by frame counts.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
    const string Release = "tap 1000 1000";

    /// <summary>
    /// The hint counts as slid out below -1600 after the tap and above 1700 after the timed hint.
    /// </summary>
    static float PhraseX => Game.Find("educationPhrase").transform.localPosition.x;
    static RigidbodyType2D Body => Game.Ball.GetComponent<Rigidbody2D>().bodyType;

    [Fact]
    public void LevelOneSlidesTheHintInBlinksTheFingerAndSlidesItOutAfterTheTap()
    {
        using var game = Game.At("1");
        game.Frames(60);
        Assert.Contains("educationPhrase: \"Tap anywhere to let go of the rope\"", game.Do("show"));
        // The finger's sprite changes within 30 frames, which is its blinking.
        string finger = Game.Find("finger").GetComponent<SpriteRenderer>().sprite.name;
        game.Frames(30);
        Assert.NotEqual(finger, Game.Find("finger").GetComponent<SpriteRenderer>().sprite.name);
        game.Do(Release, "frames 60");
        Assert.True(PhraseX < -1600);
    }

    [Fact]
    public void LevelTwoFreezesTheBallAfterTheCutUntilTheRopeIsThrownAgain()
    {
        using var game = Game.At("2");
        game.Frames(68);
        game.Do(Release, "frames 30");
        // The ball is still falling 30 frames after the cut and frozen 30 frames later.
        Assert.Equal(RigidbodyType2D.Dynamic, Body);
        game.Frames(30);
        Assert.Equal(RigidbodyType2D.Static, Body);
        Assert.Contains("educationPhrase: \"Tap to throw the rope and hold on\"", game.Do("frames 60", "show"));
        // A tap anywhere unfreezes the ball at once, without waiting a frame.
        game.TapWorld(100, 0);
        Assert.Equal(RigidbodyType2D.Dynamic, Body);
        Assert.True(game.Until(() => Game.Find("FinishPanel") != null, 400));
    }

    [Theory]
    [InlineData(3, -64.3f, -1.3f, 88)]
    [InlineData(4, 66.9f, -10f, 84)]
    [InlineData(5, 134.4f, -63f, 68)]
    public void TheHoldStepTakesOnlyATapOnItsMark(int level, float x, float y, int release)
    {
        using var game = Game.At(level.ToString());
        game.Frames(release);
        game.Do(Release, "frames 120");
        Assert.Equal(RigidbodyType2D.Static, Body);
        // A tap 20 units right of the mark neither unfreezes the ball nor throws the rope.
        game.TapWorld(x + 20, y);
        Assert.Equal(RigidbodyType2D.Static, Body);
        Assert.Null(Game.Ball.GetComponent<DistanceJoint2D>());
        game.TapWorld(x, y);
        game.Frames(1);
        // The rope anchors within 0.01 of the mark.
        Assert.True(Vector2.Distance(new Vector2(x, y), Game.Ball.GetComponent<DistanceJoint2D>().connectedAnchor) < 0.01f);
    }

    [Fact]
    public void LevelFiveTellsAboutStarsAfterTheFinish()
    {
        using var game = Game.At("5");
        game.Frames(68);
        game.Do(Release, "frames 90");
        game.TapWorld(134.4f, -63f);
        Assert.True(game.Until(() => Game.Find("FinishPanel") != null, 400));
        // After the finish the phrase turns to the stars rule.
        Assert.Equal("Fewer throws give more stars", Game.Text("educationPhrase"));
    }

    [Fact]
    public void LevelSixShowsTheSpecialStarHintForFiveSeconds()
    {
        using var game = Game.At("6");
        Assert.Contains("educationPhrase: \"Collect the special star\"", game.Do("frames 60", "show"));
        // Five seconds later the hint has slid out past 1700.
        game.Frames(5 * 60);
        Assert.True(PhraseX > 1700);
    }
}
