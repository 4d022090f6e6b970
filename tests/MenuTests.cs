/*
 * Drives the logo, menu, level list and shop through Game by typing commands, then checks the
 * printed screen, the saved prefs, the log and the reported social entries. Most tests start from
 * Game.At, which lets the menu seed a fresh save during one frame and then writes the test's prefs
 * on top. Those tests only state the values they change. Engine.Start reopens a scene between
 * steps, so each check sees a new load with the prefs set so far. Test parallelization is turned
 * off for the assembly, and these tests share the static engine and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LogoGrowsItsPiecesInOrderThenFadesInAndOpensTheMenu()
    {
        // Built without Game.At, so the frames run whatever scene the host starts in, here the
        // logo.
        using var game = new Game();
        game.Frames(10);
        // Ten frames in, the first piece is already larger than the second, which shows the order
        // of growth.
        Assert.True(Game.Find("four1").transform.localScale.x > Game.Find("four2").transform.localScale.x);
        // && binds tighter than ||, so the wait ends when four1 is gone, or when four1 has shrunk
        // below 0.05 while seven23 has passed 1.9.
        Assert.True(game.Until(() => !Game.Find("four1") || Game.Find("four1").transform.localScale.x < 0.05f && Game.Find("seven23").transform.localScale.x > 1.9f, 300));
        // The fade-in and the switch to the menu both fit in the next 300 frames.
        Assert.Contains("scene: Menu", game.Do("frames 300"));
    }

    [Fact]
    public void FirstStartSeedsTheSaveOnceAndFillsTheCounters()
    {
        using var game = new Game();
        // 400 frames cover the logo and the first menu load, which seeds the save.
        Assert.Contains("scene: Menu", game.Do("frames 400"));
        string screen = game.Do("show", "prefs lastLevel LevelsCount ViewsCount View View1 View20 Money Level1Stars Level14Special Level15Special");
        // 321 is 107 levels times three stars, and 214 is two per level, the value seeded for
        // level 1; 14/107 fits specials seeded as 1 at level 14 and 0 at level 15.
        foreach (string line in new[] { "lastLevel = 1", "LevelsCount = 107", "ViewsCount = 20", "View = 1", "View1 = Buyed", "View20 = Empty",
                     "Money = 0", "Level1Stars = 2", "Level14Special = 1", "Level15Special = 0",
                     "moneyText: \"0\"", "starText: \"214/321\"", "specialText: \"14/107\"", "openChallenge: \"Open challenge\"" })
            Assert.Contains(line, screen);

        // Loading the menu again with raised prefs checks that seeding runs once: money stays 700
        // instead of going back to 0, TryCounter is cleared, and at lastLevel 20 the
        // open-challenge text is gone.
        PlayerPrefs.SetInt("Money", 700);
        PlayerPrefs.SetInt("lastLevel", 20);
        PlayerPrefs.SetInt("TryCounter", 3);
        Engine.Start("Menu");
        screen = game.Do("frames 120", "show");
        Assert.Contains("moneyText: \"700\"", screen);
        Assert.DoesNotContain("openChallenge", screen);
        Assert.Equal(0, Game.Pref("TryCounter"));
        Assert.Equal(700, Game.Pref("Money"));
    }

    [Theory]
    [InlineData(15000, 1, "[lookButton \"Shop\" voskl x")]
    [InlineData(14999, 1, null)]
    [InlineData(0, 20, "[playChallenge \"Challenge\" voskl2=voskl x")]
    public void MenuBadgesPulseForAnOutfitToBuyAndForTheOpenChallengeWithoutCoins(int money, int lastLevel, string badge)
    {
        using var game = Game.At("Menu", ("Money", money), ("lastLevel", lastLevel));
        // Two snapshots ten frames apart; a pulsing badge prints a different size in each.
        string first = game.Do("frames 60", "show"), second = game.Do("frames 10", "show");
        if (badge == null)
        {
            // One coin below the 15000 case, and at lastLevel 1, neither badge appears.
            Assert.DoesNotContain("voskl", first + second);
            return;
        }
        // Reads the four characters printed right after the badge text, which must differ between
        // the two snapshots.
        string Size(string screen) => screen.Substring(screen.IndexOf(badge) + badge.Length, 4);
        Assert.All(new[] { first, second }, screen => Assert.Contains(badge, screen));
        Assert.NotEqual(Size(first), Size(second));
    }

    [Fact]
    public void MenuButtonsSlideTheMenuOutAndOpenTheirScene()
    {
        using var game = Game.At("Menu");
        game.Frames(60);
        Assert.Contains("scene: Levels", game.Do("click levelsButton", "frames 60"));
        Engine.Start("Menu");
        Assert.Contains("scene: Shop", game.Do("frames 60", "click Shop", "frames 60"));
        Engine.Start("Menu");
        // With lastLevel still 1, Challenge opens no scene, so the menu stays and the Play click
        // that follows is taken at once.
        Assert.DoesNotContain("scene:", game.Do("frames 60", "click Challenge", "frames 60"));
        // Play opens the level named by lastLevel, 1 here and 8 once the pref is raised.
        Assert.Contains("scene: 1", game.Do("click Play", "frames 60"));
        PlayerPrefs.SetInt("lastLevel", 8);
        Engine.Start("Menu");
        Assert.Contains("scene: 8", game.Do("frames 60", "click Play", "frames 60"));
        Engine.Start("Menu");
        game.Frames(60);
        // With lastLevel 8 the same Challenge click now opens the challenge scene.
        Assert.Contains("scene: Challenge", game.Do("click Challenge", "frames 60"));
        Engine.Start("Menu");
        // Escape on the menu asks the engine to quit instead of opening a scene.
        game.Do("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SoundAndVibrateTogglesAreSavedAndShown()
    {
        using var game = Game.At("Menu");
        game.Frames(60);
        // Turning sound off stores Music as 0, and that click plays no click sound; the click that
        // turns it back on does play one.
        Assert.Contains("[soundButton =soundOff]", game.Do("click soundButton", "show"));
        Assert.Equal(0, Game.Pref("Music"));
        Assert.DoesNotContain("[sound] buttonClick", game.Log.ToString());
        Assert.Contains("[soundButton =soundOn]", game.Do("click soundButton", "show"));
        Assert.Contains("[sound] buttonClick", game.Log.ToString());

        Assert.Contains("[vibrateButton =vibrateOff]", game.Do("click vibrateButton", "show"));
        Assert.Equal(0, Game.Pref("Vibrate"));
        Assert.Contains("[vibrateButton =vibrateOn]", game.Do("click vibrateButton", "frames 60", "show"));
        // Counted over the whole log, toggling vibrate off and on leaves exactly two vibrate
        // entries.
        Assert.Equal(2, game.Log.ToString().Split('\n').Count(l => l.Contains("[device] vibrate")));
    }

    [Fact]
    public void RatePromptRisesPastLevel20AndLaterBringsItBackAfterFourLoads()
    {
        // Past level 20 with a RateOfferCount of 4, the prompt comes up on this load.
        using var game = Game.At("Menu", ("lastLevel", 21), ("RateOfferCount", 4));
        Assert.Contains("rateText: \"Do you like the game? Please rate it!\"", game.Do("frames 120", "show"));
        // While the prompt is up, the shop button opens no scene.
        Assert.DoesNotContain("scene:", game.Do("click Shop", "frames 60"));
        game.Do("click Later", "frames 60");
        Assert.DoesNotContain("rateText", game.Do("show"));
        // After Later, four menu loads pass without the prompt and the fifth brings it back.
        for (int load = 1; load <= 4; load++)
        {
            Engine.Start("Menu");
            Assert.DoesNotContain("rateText", game.Do("frames 120", "show"));
        }
        Engine.Start("Menu");
        Assert.Contains("rateText", game.Do("frames 120", "show"));
        game.Do("click Rate");
        Assert.Contains("[application] open https://play.google.com/store/apps/details?id=com.example.swingtheball", game.Log.ToString());
        // Rating opens the store page and sets the count to -1000000.
        Assert.Equal(-1000000, Game.Pref("RateOfferCount"));
    }

    [Fact]
    public void SignInStoresTheNameAndTheLeaderboardPrintsWhatWasReported()
    {
        using var game = Game.At("Menu");
        Assert.Equal(System.Environment.UserName, PlayerPrefs.GetString("PlayerName"));
        // A score reported before the click is what the leaderboard prints.
        Social.ReportScore(1234, "board", ok => { });
        var shown = new System.IO.StringWriter();
        var console = System.Console.Out;
        // The leaderboard writes to Console.Out, so the output goes to a buffer, and finally
        // restores the console even if a click throws.
        System.Console.SetOut(shown);
        try { game.Do("frames 60", "click leaderboardButton", "click privacyButton"); }
        finally { System.Console.SetOut(console); }
        Assert.Contains("score board 1234", shown.ToString());
        Assert.Contains("[application] open https://privacy.example/policy", game.Log.ToString());

        // Three stars on every one of the 107 levels; one frame of a new menu load reports that
        // achievement at 100.
        for (int level = 1; level <= 107; level++) PlayerPrefs.SetInt("Level" + level + "Stars", 3);
        Engine.Start("Menu");
        game.Frames(1);
        Assert.Contains("achievement ACHIEVEMENT_ID_9_PLACEHOLDER 100", Social.Reported);
    }

    [Fact]
    public void LevelListShowsSavedStarsAndLocksLevelsAboveLastLevel()
    {
        // Level 2 is the last open level, and level 3 keeps the stars the menu seeded.
        using var game = Game.At("Levels", ("lastLevel", 2), ("Level1Stars", 3), ("Level2Stars", 1), ("Level2Special", 0));
        string screen = game.Do("frames 60", "show");
        Assert.Contains("\"1\" star1=goldStar star2=goldStar star3=goldStar special=specialStar]", screen);
        Assert.Contains("\"2\" star1=goldStar star2=greyStar star3=greyStar special=greySpecial]", screen);
        // Level 3, above lastLevel, still shows its seeded two stars and special but carries the
        // lock.
        Assert.Contains("\"3\" star1=goldStar star2=goldStar star3=greyStar special=specialStar locked]", screen);
        Assert.Equal(107, Engine.Objects.Count(o => o.GetComponent<LevelButton>() != null));
        // A locked level only prints a message, while an open one loads its scene.
        Assert.Contains("3 is locked", game.Do("click 3"));
        Assert.Contains("scene: 2", game.Do("click 2", "frames 60"));
        Engine.Start("Levels");
        Assert.Contains("scene: Menu", game.Do("frames 60", "key Escape", "frames 60"));
        Engine.Start("Levels");
        Assert.Contains("scene: Menu", game.Do("frames 60", "click homeButton", "frames 60"));
    }

    [Fact]
    public void ShopBuysEquipsAndUnlocksOutfitsByTheTotals()
    {
        // 15000 coins is exactly the price of outfit 2, so buying it leaves 0.
        using var game = Game.At("Shop", ("Money", 15000));
        string screen = game.Do("frames 120", "show");
        // Outfits unlock by totals: 28 asks 214, the seeded star total, and can be equipped, while
        // 29 asks 216 and stays closed; 83 and 84 do the same with 14 specials against 16.
        Assert.Contains("[2 \"Buy\" \"15000\"]", screen);
        Assert.Contains("[28 \"Equip\" \"214\" Image=outfit28]", screen);
        Assert.Contains("[29 \"216\" Image=closed]", screen);
        Assert.Contains("[83 \"Equip\" \"14\" Image=outfit83]", screen);
        Assert.Contains("[84 \"16\" Image=closed]", screen);

        // Buying spends the price, marks the outfit Buyed, equips it, drops its shop entry and
        // reports the achievement.
        screen = game.Do("click 2", "show");
        Assert.Equal((0, "Buyed", 2), (Game.Pref("Money"), PlayerPrefs.GetString("View2"), Game.Pref("View")));
        Assert.Contains("moneyText: \"0\"", screen);
        Assert.DoesNotContain("[2 ", screen);
        Assert.Contains("achievement ACHIEVEMENT_ID_SILK_SUIT 100", Social.Reported);

        // With no coins left, outfit 3 is not bought and the closed 29 is not equipped, so View
        // stays 2.
        game.Do("click 3", "click 29");
        Assert.Equal(("Empty", 2), (PlayerPrefs.GetString("View3"), Game.Pref("View")));

        // Equipping 21 hides its entry and turns the outfit worn before, 2, into an Equip entry.
        screen = game.Do("click 21", "show");
        Assert.Equal(21, Game.Pref("View"));
        Assert.Contains("[2 \"Equip\"]", screen);
        Assert.DoesNotContain("[21 ", screen);
        // Switching to 81 brings 21 back with its price 200 and its image.
        screen = game.Do("click 81", "show");
        Assert.Equal(81, Game.Pref("View"));
        Assert.Contains("[21 \"Equip\" \"200\" Image=outfit21]", screen);
        // Both the home button and Escape leave the shop for the menu.
        Assert.Contains("scene: Menu", game.Do("click homeButton", "frames 60"));
        Engine.Start("Shop");
        Assert.Contains("scene: Menu", game.Do("frames 20", "key Escape", "frames 60"));
    }
}
