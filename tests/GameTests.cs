/*
 * Plays the Game scene through Shell command strings such as start, tap, wait, drag, press,
 * release, pause, resume and escape, then checks the resulting texts, transforms, audio state and
 * PlayerPrefs values. Before each test, the constructor deletes PlayerPrefs and then starts the
 * scene, so a test that needs saved values writes them and calls Shell.start again. The helpers
 * look objects up by name with GameObject.Find, which returns null for a missing or inactive
 * object, so the lookup then throws. steer plays a round by turning fish world positions into
 * screen drags, and saved reads one trophy slot back from its stored JSON.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene and PlayerPrefs are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the Game scene as example/ builds it, on a fresh PlayerPrefs file.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // Prefs are cleared before the start so that the scene loads default values rather than
        // anything a previous test saved.
        PlayerPrefs.DeleteAll();
        Shell.start();
    }

    static Transform find(string name) => GameObject.Find(name).transform;

    static T find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static string text(string name) => find<Text>(name).text;

    /// <summary>
    /// Drags the hook onto, or away from, the nearest free fish below it until the net is full or
    /// the round is over; tells whether a +$ text showed on the way.
    /// </summary>
    static bool steer(bool catchFish)
    {
        Transform hook = find("Hook"), spawn = find("FishSpawn"), net = find("Net");
        bool sawText = false;
        // The press comes first so that each drag below moves an existing touch; screen x 360
        // corresponds to world x 0 in the conversion used for the drag.
        Shell.run("press 360 640");
        // The loop ends after 1000 frames, once the net holds 3 fish (the default net size), or
        // when FishingButton is active again, which means the round has ended.
        for (int frame = 0; frame < 1000 && net.childCount < 3 && GameObject.Find("FishingButton") == null; frame++)
        {
            Transform nearest = null;
            for (int i = 0; i < spawn.childCount; i++)
            {
                Transform fish = spawn.GetChild(i);
                // Among active fish no higher than one unit above the hook, this keeps the
                // highest, which is the next fish the rising hook meets.
                if (fish.gameObject.activeSelf && fish.position.y < hook.position.y + 1 && (nearest == null || fish.position.y > nearest.position.y)) nearest = fish;
            }
            // When avoiding a fish, the target moves 3 units toward the centre: a fish at x = 2
            // gives -1, and a fish at x = -1 gives 2.
            float target = catchFish ? nearest.position.x : nearest.position.x + (nearest.position.x > 0 ? -3 : 3);
            // 64 pixels a world unit; the hook moves 2.5 units for each unit dragged.
            Shell.run("drag " + (360 + target / 2.5f * 64).ToString(CultureInfo.InvariantCulture) + " 640");
            // The null-conditional makes the comparison false when no text clone exists, and the
            // or-assignment keeps the flag true once it has been seen.
            sawText |= GameObject.Find("TextAnimation(Clone)")?.GetComponent<Text>().text == "+$20";
        }
        Shell.run("release");
        return sawText;
    }

    [Fact]
    public void StartLaysOutTheScreenAndShowsTheSavedState()
    {
        // Money is stored as a string, and the restart shows it with thousands grouping.
        PlayerPrefs.SetString("money", "1234");
        Shell.start();
        Assert.Null(GameObject.Find("LoadGame"));
        Assert.Equal("1,234", text("MoneyText"));
        Assert.Equal("3 FISH", text("CountFishText"));
        Assert.Equal("40M", text("DepthText"));
        Assert.Equal("+6/MIN", text("EarnText"));
        Assert.Equal("$280", text("NetSizePriceText"));
        // The view is 11.25 x 20 units: the 9 x 16 background covers it, the 10 wide wave spans it.
        Assert.Equal(1.25f, find("Background").localScale.y, 3);
        Assert.Equal(1.125f, find("Wave").localScale.x, 3);
        // 20 / 16 = 1.25 and 11.25 / 10 = 1.125; the edge pieces sit at half the view width, 11.25
        // / 2 = 5.625.
        Assert.Equal(5.625f, find("GrassRight").position.x, 3);
        Assert.Equal(-5.625f, find("ReefLeft1").position.x, 3);
        // Three text slots match the starting net of 3 fish; after one net upgrade there are 4.
        Assert.Equal(3, find("TextAnimationGroup").childCount);
        Shell.run("tap TrophyButton");
        Assert.Equal(320, find<GridLayoutGroup>("ListFish").cellSize.x, 3);
    }

    [Fact]
    public void RoundCatchesFishUntilTheNetIsFullThenCreditsTheirSum()
    {
        Shell.run("tap FishingButton");
        Assert.Null(GameObject.Find("UITop"));
        Assert.Null(GameObject.Find("NetSizeButton"));
        // After 1.8 s the hook is between 19 and 20 units down, with the camera on it; a rope
        // scale of 5 - depth gives 24.5 at depth -19.5.
        Shell.run("wait 1.8");
        float depth = find("Hook").position.y;
        Assert.InRange(depth, -20, -19);
        Assert.Equal(depth, find("Main Camera").position.y, 3);
        Assert.Equal(5 - depth, find("Rope").localScale.y, 3);
        Assert.True(steer(true));
        // A full net turns the hook's collider off and reels it up fast.
        Assert.Equal(3, find("Net").childCount);
        Assert.False(find<BoxCollider2D>("Hook").enabled);
        Shell.run("wait 0.6");
        float y = find("Hook").position.y;
        Shell.run("wait 0.0167");
        // A rise of 20 / 60 units in one 1/60 s frame is a reel speed of 20 units a second.
        Assert.Equal(20f / 60, find("Hook").position.y - y, 3);
        Shell.run("wait 3");
        // Three fish at $20 each are credited as $60.
        Assert.Equal("$60", text("MoneyEarnedText"));
        Assert.Equal("60", text("MoneyText"));
        Assert.Equal(0, find("Net").childCount);
        // The fish shown in the net at the surface touch nothing, so the hook is ready again.
        Assert.True(find<BoxCollider2D>("Hook").enabled);
        // The spawn holds four fish of each species again once the round is over.
        Assert.Equal(Scenes.species * 4, find("FishSpawn").childCount);
        Assert.NotNull(GameObject.Find("NetSizeButton"));
        Assert.NotNull(GameObject.Find("NewBadge"));
        // The first catch marks slot 0 as both collected and new.
        Assert.Equal(new[] { true, true }, saved(0));
    }

    // The collected and isNew flags of one saved trophy slot.
    static bool[] saved(int slot)
    {
        // Decodes the whole saved list and indexes it, so slot must be below the stored length.
        Fish fish = JsonHelper.fromJson(PlayerPrefs.GetString("trophy_room"))[slot];
        return new[] { fish.collected, fish.isNew };
    }

    [Fact]
    public void EmptyNetEndsTheRoundWithNoDialog()
    {
        Shell.run("tap FishingButton");
        Shell.run("wait 1.8");
        // Steering away keeps the net empty, so the round ends without a dialog and without money.
        steer(false);
        Assert.NotNull(GameObject.Find("FishingButton"));
        Assert.Null(GameObject.Find("MoneyEarnedDialog"));
        Assert.Equal("0", text("MoneyText"));
    }

    [Fact]
    public void EachAdRewardAddsOneBaseAmountAndCollectCloses()
    {
        // Each DoubleButton tap adds the base 60 again: 60 + 60 + 60 = 180, and MoneyText already
        // shows it before Collect is pressed.
        UnityEngine.Object.FindObjectOfType<MoneyEarnedDialog>().showDialog(60);
        Shell.run("tap DoubleButton");
        Shell.run("tap DoubleButton");
        Assert.Equal("$180", text("MoneyEarnedText"));
        Assert.Equal("180", text("MoneyText"));
        Shell.run("tap CollectButton");
        Assert.Null(GameObject.Find("MoneyEarnedDialog"));
        Assert.True(SoundController.instance.coinRewardAudioSource.isPlaying);
    }

    [Fact]
    public void MoneySavedUnderOneLocaleReadsTheSameUnderAnother()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // de-DE writes decimals with a comma; reading 12.5 under en-US requires the saved
            // money string to be independent of culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            UnityEngine.Object.FindObjectOfType<MoneyEarnedDialog>().showDialog(12.5);
            Shell.run("tap CollectButton");
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Shell.start();
            Assert.Equal(12.5, PlayerPrefsManager.instance.getMoney());
        }
        finally
        {
            // Restores the culture so that the tests that follow format numbers as before.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void UpgradePaysItsPriceAndRaisesTheLevel()
    {
        PlayerPrefs.SetString("money", "1000");
        Shell.start();
        // The upgrade costs $280: 1000 - 280 = 720, the label shows one more fish, and the next
        // price is $350.
        Shell.run("tap NetSizeButton");
        Assert.Equal("720", text("MoneyText"));
        Assert.Equal("4 FISH", text("CountFishText"));
        Assert.Equal("$350", text("NetSizePriceText"));
        Assert.Equal(4, find("TextAnimationGroup").childCount);
    }

    [Fact]
    public void UpgradeButtonCannotBePressedWithoutTheMoney()
    {
        // With no money the tap changes nothing, and GetInt returns 0 for the missing depth key.
        Shell.run("tap DepthButton");
        Assert.Equal("40M", text("DepthText"));
        Assert.Equal(0, PlayerPrefs.GetInt("depth"));
    }

    [Fact]
    public void PriceFollowsTheCurveAndTheTopLevelShowsMax()
    {
        PlayerPrefs.SetString("money", "100000000");
        // Net level 46 costs $8,019,524, and 100,000,000 - 8,019,524 = 91,980,476; level 47 is the
        // top, shows MAX and 50 fish, and a further tap spends nothing.
        PlayerPrefs.SetInt("net_size", 46);
        PlayerPrefs.SetInt("offline_earn", 10);
        Shell.start();
        Assert.Equal("$2,607", text("EarnPriceText"));
        Assert.Equal("+58/MIN", text("EarnText"));
        Assert.Equal("$8,019,524", text("NetSizePriceText"));
        Shell.run("tap NetSizeButton");
        Assert.Equal("MAX", text("NetSizePriceText"));
        Assert.Equal("91,980,476", text("MoneyText"));
        Shell.run("tap NetSizeButton");
        Assert.Equal("91,980,476", text("MoneyText"));
        Assert.Equal("50 FISH", text("CountFishText"));
    }

    [Fact]
    public void OfflineEarningsPayWholeMinutesOfTheStoredPause()
    {
        // A pause of 150000 ms is 2.5 minutes; only the 2 whole minutes count, and at +6/MIN that
        // gives $12, which doubles to $24.
        PlayerPrefs.SetString("time_pause", (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 150000).ToString());
        Shell.start();
        Assert.Equal("$12", text("OfflineEarnText"));
        Shell.run("tap OfflineDoubleButton");
        Assert.Equal("$24", text("OfflineEarnText"));
        Assert.Equal("24", text("MoneyText"));
    }

    [Fact]
    public void PauseUnderOneMinutePaysNothing()
    {
        // An immediate resume is under a minute, so no dialog opens and no money is paid.
        Shell.run("pause");
        Shell.run("resume");
        Assert.Null(GameObject.Find("OfflineEarnDialog"));
        Assert.Equal("0", text("MoneyText"));
    }

    [Fact]
    public void TrophyRoomShowsCaughtSpeciesAsNewUntilClosed()
    {
        var fishs = new Fish[Scenes.species];
        // Only slot 2 is caught and new; every other slot stays empty.
        for (int i = 0; i < fishs.Length; i++) fishs[i] = new Fish { collected = i == 2, isNew = i == 2 };
        PlayerPrefs.SetString("trophy_room", JsonHelper.toJson(fishs));
        Shell.start();
        Assert.NotNull(GameObject.Find("NewBadge"));
        Shell.run("tap TrophyButton");
        Transform list = find("ListFish");
        Assert.Equal(Scenes.species, list.childCount);
        // A caught species shows its fish sprite and an uncaught one its shadow sprite, each named
        // by index.
        Assert.Equal("fish2", list.GetChild(2).Find("FishImage").GetComponent<Image>().sprite.name);
        Assert.True(list.GetChild(2).Find("NewText").gameObject.activeSelf);
        Assert.Equal("shadow0", list.GetChild(0).Find("FishImage").GetComponent<Image>().sprite.name);
        Assert.False(list.GetChild(0).Find("NewText").gameObject.activeSelf);
        // Closing the room clears the new flags, and the badge goes with them.
        Shell.run("tap TrophyCloseButton");
        Assert.Null(GameObject.Find("NewBadge"));
        // The next start reads the saved list back: still caught, no longer new.
        Shell.start();
        Shell.run("tap TrophyButton");
        list = find("ListFish");
        Assert.Equal("fish2", list.GetChild(2).Find("FishImage").GetComponent<Image>().sprite.name);
        Assert.False(list.GetChild(2).Find("NewText").gameObject.activeSelf);
    }

    [Fact]
    public void SpeciesIsFlaggedNewOnlyOnItsFirstCatch()
    {
        TrophyRoomController trophy = UnityEngine.Object.FindObjectOfType<TrophyRoomController>();
        trophy.checkNew(5);
        Shell.run("tap TrophyButton");
        Shell.run("tap TrophyCloseButton");
        // A second catch of the same species must not bring the badge back; the wait lets frames
        // run so that any badge update would show.
        trophy.checkNew(5);
        Shell.run("wait 0.1");
        Assert.Null(GameObject.Find("NewBadge"));
    }

    [Fact]
    public void SettingsToggleAndStoreSoundAndMusic()
    {
        SoundController sound = SoundController.instance;
        // Music plays by default on a fresh start.
        Assert.True(sound.backgroundAudio.isPlaying);
        Shell.run("tap SettingButton");
        Assert.Equal("SOUND ON", text("SoundText"));
        Shell.run("tap SoundButton");
        Shell.run("tap MusicButton");
        Assert.Equal("SOUND OFF", text("SoundText"));
        Assert.Equal("disable", find<Image>("SoundImage").sprite.name);
        Assert.Equal("MUSIC OFF", text("MusicText"));
        Assert.False(sound.backgroundAudio.isPlaying || sound.waterAudio.isPlaying);
        // Stopping the click first means the close tap can be checked for silence once sound is
        // off.
        sound.clickAudioSource.Stop();
        Shell.run("tap SettingCloseButton");
        Assert.False(sound.clickAudioSource.isPlaying);
        // The restart reads both switches back as off and leaves the background music stopped.
        Shell.start();
        Assert.False(SoundController.instance.getSound() || SoundController.instance.getMusic());
        Assert.False(SoundController.instance.backgroundAudio.isPlaying);
    }

    [Fact]
    public void BackKeyQuits()
    {
        // The escape key leads to Host.quit being set.
        Shell.run("escape");
        Assert.True(Host.quit);
    }
}
