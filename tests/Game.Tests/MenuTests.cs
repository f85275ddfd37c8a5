// The Menu scene's jobs (M1 to M11, A1 to A3) and the rules they rest on, played through the
// scene as example/ builds it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// These tests play the Menu scene through the Play helpers. Each test starts from a fresh save
/// seeded with key and value pairs, clicks objects by name, and then checks which panels are shown,
/// their texts, sprite names, playing audio and saved PlayerPrefs. Prices in the asserts double
/// with each level. Player runs 40, 80, 160 up to 1280 for level 6, and Health runs 50, 100, 200,
/// 400. The four static helpers read upgrade borders, level icons, medal opacity and the saved coin
/// total.
/// </summary>
public class MenuTests : Play
{
    /// <summary>
    /// The first child of the "&lt;name&gt; Upgrade" object is its selection border, and its active
    /// flag tells whether that upgrade is selected.
    /// </summary>
    static bool Border(string upgrade) => Obj(upgrade + " Upgrade").transform.GetChild(0).gameObject.activeSelf;
    static bool Icon(string upgrade, int level) => Obj(upgrade + " Level " + level).activeSelf;
    /// <summary>
    /// A medal whose image alpha is 1 counts as earned, and anything below 1 counts as dimmed.
    /// </summary>
    static float Alpha(string medal) => Obj(medal).GetComponent<Image>().color.a;
    /// <summary>
    /// Reads the coin total straight from the save rather than from any displayed text, so buying,
    /// refunds and rewards are checked where they persist.
    /// </summary>
    static float Coin => PlayerPrefs.GetFloat("Coin");

    [Fact]
    public void OpeningTheMenuShowsTheSavedProgress()
    {
        // Start saves a float only for values typed as float, so "Coin" needs the f suffix while
        // upgrade levels and medals are saved as ints.
        Game game = Start("Coin", 120f, "First Blood", 1, "PlayerUpgrade", 2, "HelperUpgradeUnlock", 1);
        Assert.True(Shown("Main Menu"));
        Assert.False(Shown("Shop Panel"));
        Assert.Equal("120", Text("Coins"));
        Assert.Equal(1, Alpha("First Blood"));
        Assert.True(Alpha("Collect 200 coins") < 1);
        Assert.True(Icon("Player", 2));
        Assert.False(Icon("Player", 3));
        Assert.Equal("160", Text("Player Cost"));
        Assert.Equal("helper", Picture("Helper Upgrade"));
        Assert.Equal("locked", Picture("Missile Upgrade"));
        Assert.True(Playing("Menu Music"));
        // Changing the save after startup and waiting one Game.Step shows that the coin text is
        // refreshed from PlayerPrefs while the menu runs, not only when it opens.
        PlayerPrefs.SetFloat("Coin", 130);
        game.Wait(Game.Step);
        Assert.Equal("130", Text("Coins"));
    }

    [Fact]
    public void ASavedLevelOf20WipesAllButSound()
    {
        Start("Level", 20, "Sound", 0, "Coin", 50f, "PlayerUpgrade", 3);
        Assert.Equal(0, Coin);
        Assert.Equal(0, Saved("PlayerUpgrade"));
        // GetInt with default 1 passes whether the wipe deletes "Level" or writes 1 to it.
        Assert.Equal(1, PlayerPrefs.GetInt("Level", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.False(Icon("Player", 3));
        Assert.False(Playing("Menu Music"));
    }

    [Fact]
    public void TheSoundButtonStopsAndStartsTheMusic()
    {
        Game game = Start();
        game.Click("Sound");
        // The default of 1 means a missing key would fail, so the click must actually save 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.Equal("sound off", Picture("Sound"));
        Assert.False(Playing("Menu Music"));
        game.Click("Sound");
        Assert.Equal(1, Saved("Sound"));
        Assert.Equal("sound on", Picture("Sound"));
        Assert.True(Playing("Menu Music"));
        Assert.False(Playing("Shop Music"));
    }

    [Fact]
    public void TheShopOpensWithTheCoinsAndItsMusic()
    {
        // A saved "Score" is what makes the Shop button open the shop panel; the next test shows
        // that without one the same click loads GamePlay.
        Game game = Start("Score", 10f, "Coin", 100f);
        game.Click("Shop");
        Assert.True(Shown("Shop Panel"));
        Assert.False(Shown("Main Menu"));
        Assert.Equal("100", Text("Shop Coins"));
        Assert.True(Playing("Shop Music"));
        Assert.False(Playing("Menu Music"));
    }

    [Fact]
    public void WithNoSavedScoreTheShopButtonStartsTheGame()
    {
        Start().Click("Shop");
        Assert.Equal("GamePlay", EngineHost.ActiveScene);
    }

    [Fact]
    public void TheGoToShopFlagOpensTheShopOnce()
    {
        // The flag is consumed on opening: it is saved back to 0, so building a new Game on the
        // same save shows the main menu instead.
        Start("GoToShop", 1, "Score", 5f);
        Assert.True(Shown("Shop Panel"));
        Assert.True(Playing("Shop Music"));
        Assert.Equal(0, Saved("GoToShop"));
        // Builds the scene again without Start, so the save from the first build is kept.
        new Game();
        Assert.True(Shown("Main Menu"));
        Assert.False(Shown("Shop Panel"));
    }

    [Fact]
    public void ChoosingAnUpgradeShowsItsNextPowerAndCost()
    {
        // With 45 coins Player (40) is affordable but Health (50) is not, which is why Buy is
        // shown for the first choice and hidden for the second.
        Game game = Start("Score", 1f, "Coin", 45f);
        game.Click("Shop");
        game.Click("Player Upgrade");
        Assert.Equal("INCREASE FIRE RATE", Text("Next Power"));
        Assert.Equal("40", Text("Cost"));
        Assert.True(Border("Player"));
        Assert.True(Shown("Buy"));
        game.Click("Health Upgrade");
        Assert.Equal("INCREASE TOWER LIFE", Text("Next Power"));
        Assert.Equal("50", Text("Cost"));
        Assert.True(Border("Health"));
        Assert.False(Border("Player"));
        Assert.Contains("Health Upgrade: image health, [button]\nBorder: image border\n", game.Show());
        Assert.False(Shown("Buy"));
    }

    [Fact]
    public void ALockedUpgradeIgnoresTheClick()
    {
        // No "MissileUpgradeUnlock" key is saved, so Missile stays locked and Buy still applies to
        // the Health selection.
        Game game = Start("Score", 1f, "Coin", 500f);
        game.Click("Shop");
        game.Click("Health Upgrade");
        game.Click("Missile Upgrade");
        Assert.True(Border("Health"));
        Assert.False(Border("Missile"));
        Assert.Equal("50", Text("Cost"));
        game.Click("Buy");
        Assert.Equal(1, Saved("HealthUpgrade"));
        Assert.Equal(0, Saved("MissileUpgrade"));
    }

    [Fact]
    public void TheTopLevelShowsNoCostAndNoBuy()
    {
        // Level 6 is the top, so the shop's Cost shows "-" and Next Power is empty, while the
        // upgrade's own Helper Cost label still shows a number.
        Game game = Start("Score", 1f, "Coin", 5000f, "HelperUpgradeUnlock", 1, "HelperUpgrade", 6);
        game.Click("Shop");
        game.Click("Helper Upgrade");
        Assert.Equal("-", Text("Cost"));
        Assert.Equal("", Text("Next Power"));
        Assert.Equal("1920", Text("Helper Cost"));
        Assert.False(Shown("Buy"));
    }

    [Fact]
    public void BuyingChargesThatLevelsPriceAndMovesOneLevel()
    {
        // Buying level 3 of Health costs 200, so 250 - 200 leaves 50. The next price is 400, which
        // 50 coins cannot cover, so Buy ends hidden.
        Game game = Start("Score", 1f, "Coin", 250f, "HealthUpgrade", 2);
        game.Click("Shop");
        game.Click("Health Upgrade");
        game.Click("Buy");
        Assert.Equal(50, Coin);
        Assert.Equal("50", Text("Shop Coins"));
        Assert.Equal(3, Saved("HealthUpgrade"));
        Assert.True(Icon("Health", 3));
        Assert.Equal("400", Text("Cost"));
        Assert.Equal("400", Text("Health Cost"));
        Assert.Equal("INCREASE TOWER LIFE", Text("Next Power"));
        Assert.True(Playing("Buy Sound"));
        Assert.False(Shown("Buy"));
    }

    [Fact]
    public void BuyingTheTopLevelHidesBuy()
    {
        // Going from level 5 to 6 charges 1280, which is 40 doubled five times, and leaves nothing
        // further to buy.
        Game game = Start("Score", 1f, "Coin", 5000f, "PlayerUpgrade", 5);
        game.Click("Shop");
        game.Click("Player Upgrade");
        game.Click("Buy");
        Assert.Equal(5000 - 1280, Coin);
        Assert.Equal(6, Saved("PlayerUpgrade"));
        Assert.True(Icon("Player", 6));
        Assert.Equal("-", Text("Cost"));
        Assert.False(Shown("Buy"));
    }

    [Fact]
    public void ResetRefundsEveryLevelBought()
    {
        // Reset returns the price of every level owned across all upgrades: Player levels 1 to 3
        // (40 + 80 + 160) plus Health level 1 (50), on top of the 10 coins held.
        Game game = Start("Score", 1f, "Coin", 10f, "PlayerUpgrade", 3, "HealthUpgrade", 1);
        game.Click("Shop");
        game.Click("Player Upgrade");
        game.Click("Reset");
        Assert.Equal(10 + 40 + 80 + 160 + 50, Coin);
        Assert.Equal(0, Saved("PlayerUpgrade"));
        Assert.Equal(0, Saved("HealthUpgrade"));
        Assert.DoesNotContain(Enumerable.Range(1, 6), level => Icon("Player", level) || Icon("Health", level));
        Assert.Equal("40", Text("Player Cost"));
        Assert.Equal("50", Text("Health Cost"));
        Assert.Equal("40", Text("Cost"));
        // After the refund there are 340 coins, enough for Player's first level at 40, so Buy
        // shows again for the still-selected upgrade.
        Assert.True(Shown("Buy"));
    }

    [Fact]
    public void BackLeavesTheShopForTheMenu()
    {
        Game game = Start("Score", 1f);
        game.Click("Shop");
        game.Click("Back");
        Assert.True(Shown("Main Menu"));
        Assert.False(Shown("Shop Panel"));
        Assert.True(Playing("Menu Music"));
        Assert.False(Playing("Shop Music"));
    }

    [Fact]
    public void PlayLoadsTheGame()
    {
        Start("Score", 1f).Click("Play");
        Assert.Equal("GamePlay", EngineHost.ActiveScene);
    }

    [Fact]
    public void ClearingDataAsksThenKeepsOnlySoundAndDimsTheMedals()
    {
        // Clicking No must change nothing, and Yes must then wipe the coins and medals while the
        // saved Sound 0 stays.
        Game game = Start("Coin", 5f, "Sound", 0, "First Blood", 1);
        game.Click("Clear Data");
        Assert.True(Shown("Clear Data Board"));
        Assert.False(Shown("Main Menu"));
        game.Click("No");
        Assert.False(Shown("Clear Data Board"));
        Assert.Equal(5, Coin);
        game.Click("Clear Data");
        game.Click("Yes");
        Assert.Equal(0, Coin);
        Assert.Equal(0, Saved("First Blood"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.True(Alpha("First Blood") < 1);
        Assert.True(Shown("Main Menu"));
        Assert.False(Shown("Clear Data Board"));
    }

    [Fact]
    public void TheMedalsBoardOpensAndCloses()
    {
        Game game = Start();
        game.Click("Medals");
        Assert.True(Shown("Medals Board"));
        Assert.False(Shown("Main Menu"));
        game.Click("Close");
        Assert.False(Shown("Medals Board"));
        Assert.True(Shown("Main Menu"));
    }

    [Fact]
    public void SceneButtonsLoadTheShopAndMenuScenes()
    {
        Game game = Start();
        game.Click("Shop Scene");
        Assert.Equal("Shop", EngineHost.ActiveScene);
        game.Click("Menu Scene");
        Assert.Equal("Menu", EngineHost.ActiveScene);
    }

    [Fact]
    public void AFinishedRewardVideoPaysCoins()
    {
        // A finished video adds 50 coins to the save and to the menu's coin text.
        Game game = Start("Coin", 10f);
        game.Click("Reward Video");
        Assert.Equal(60, Coin);
        Assert.Equal("60", Text("Coins"));
    }

    [Fact]
    public void ARewardVideoThatDoesNotFinishPaysNothing()
    {
        Game game = Start("Coin", 10f);
        AdsControl.Instance.UnityZoneID = "";
        game.Click("Reward Video");
        Assert.Equal(10, Coin);
    }

    [Fact]
    public void TheRewardIsAvailableOnceTheAdServiceIsUp()
    {
        Start();
        Assert.True(AdsControl.Instance.GetRewardAvailable());
    }

    [Fact]
    public void TheBannerShowsAtTheTopOutsideTheGame()
    {
        // Saving Level 8 gives Play a level to load, so the banner can be checked in the menu,
        // after a menu reload, during play and after returning.
        Game game = Start("Score", 1f, "Level", 8);
        Assert.Contains("Banner ad at the top", game.Show());
        AdsControl first = AdsControl.Instance;
        game.Click("Menu Scene");
        // Reloading the menu must not add a second banner, and the same AdsControl instance
        // carries across the scene load.
        Assert.Single(game.Show().Split('\n'), line => line == "Banner ad at the top");
        Assert.Same(first, AdsControl.Instance);
        game.Click("Play");
        Assert.DoesNotContain("Banner", game.Show());
        // Sixty seconds of play without touching brings up the Menu button, and Click returns
        // whether that named button could be clicked.
        game.Wait(60);
        Assert.True(game.Click("Menu"));
        Assert.Single(game.Show().Split('\n'), line => line == "Banner ad at the top");
    }
}
