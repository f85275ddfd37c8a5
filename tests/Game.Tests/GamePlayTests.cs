// The GamePlay scene's jobs (G1 to G17, A4) and the rules they rest on, played from the menu's Play
// button through the scene as example/ builds it.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
    static GameController Controller => GameController.Instance;
    /// <summary>
    /// Counts only the scene objects with this name that are active in the hierarchy, so an object
    /// that is hidden but still in the scene is left out.
    /// </summary>
    static int Active(string name) => EngineHost.Scene.Count(o => o.name == name && o.activeInHierarchy);
    /// <summary>
    /// The wall's sprite name serves as its state picture in the tests: "wall", "wall cracked" or
    /// "wall broken".
    /// </summary>
    static string Wall => Obj("Wall").GetComponent<SpriteRenderer>().sprite.name;
    /// <summary>
    /// Damages the wall through the event manager, with no enemy involved, so a test can reach an
    /// exact HP.
    /// </summary>
    static void Hit(int damage) => EventManager.Instance.HumanIsAttacked(damage);

    static void Aims(Transform arm, Vector3 target)
    {
        Vector3 aim = target - arm.position;
        // The difference between the arm's right axis and the unit vector toward the target,
        // rounded to two decimals, must be 0, so the aim is off by less than about 0.005.
        Assert.Equal(0, (arm.right - aim / aim.magnitude).magnitude, 2);
    }

    /// <summary>Level 1 after its two tutorial pages.</summary>
    static Game LevelOne(params object[] prefs)
    {
        // Score 1 goes after the caller's pairs, and then Next and OK close both tutorial pages,
        // so the level is already running when the game is returned.
        Game game = Level(prefs.Concat(new object[] { "Score", 1f }).ToArray());
        game.Click("Next");
        game.Click("OK");
        return game;
    }

    /// <summary>Fights, or only waits, a tenth of a second at a time until the condition holds.</summary>
    static void Until(Game game, Func<bool> done, float seconds = 30, bool fight = true)
    {
        // The condition is checked before each step, so a condition that already holds costs no
        // time. Because t grows by 0.1 a step, seconds of 2.8 allows about 28 steps before the
        // assert fails, give or take one for float rounding.
        for (float t = 0; !done(); t += 0.1f)
        {
            Assert.True(t < seconds, "timed out");
            if (fight) Fight(game, 0.1f);
            else game.Wait(0.1f);
        }
    }

    [Fact]
    public void ALevelStartsFromTheSave()
    {
        // HealthUpgrade 4 starts the wall at 180, and the theory below adds 0 giving 100 and 6
        // giving 250. Level 4 opens with the stage banner up and no fade.
        Level("Level", 4, "HealthUpgrade", 4, "Coin", 30f, "Score", 500f, "EnemiesDead", 7,
            "HelperUpgradeUnlock", 1, "MissileUpgradeUnlock", 1);
        Assert.Equal("180", Text("Wall HP"));
        Assert.Equal("30", Text("Coins"));
        Assert.Equal("SCORE\n500", Text("Score"));
        Assert.Equal(7, Controller.EnemiesDead);
        Assert.True(Shown("Helper"));
        Assert.Equal("missile", Picture("Missile"));
        Assert.Equal("grenade locked", Picture("Grenade"));
        Assert.True(Shown("Stage"));
        Assert.Equal("Stage 4", Text("Stage"));
        Assert.False(Shown("Fade"));
    }

    [Theory]
    [InlineData(0, "100")]
    [InlineData(6, "250")]
    public void WallHPFollowsHealthUpgrade(int upgrade, string hp)
    {
        Level("Level", 4, "Score", 1f, "HealthUpgrade", upgrade);
        Assert.Equal(hp, Text("Wall HP"));
    }

    [Fact]
    public void LevelOneTutorialHasTwoPagesAndClosingItStartsTheLevel()
    {
        Game game = Level();
        Assert.True(Shown("Tutorial 1"));
        Assert.True(Shown("Fade"));
        game.Click("Next");
        Assert.False(Shown("Tutorial 1"));
        Assert.True(Shown("Tutorial 2"));
        // Two seconds on the second page spawn nothing, so spawning waits for OK. After OK, the
        // first Gunner comes within 1.1 s.
        game.Wait(2);
        Assert.Equal(0, Count("Gunner(Clone)"));
        game.Click("OK");
        Assert.False(Shown("Tutorial 2"));
        Assert.False(Shown("Fade"));
        Assert.Equal("Stage 1", Text("Stage"));
        game.Wait(1.1f);
        Assert.Equal(1, Count("Gunner(Clone)"));
    }

    [Theory]
    [InlineData(3, "MissileUpgradeUnlock", "Tutorial 4")]
    [InlineData(6, "HelperUpgradeUnlock", "Tutorial 5")]
    [InlineData(10, "GrenadeUpgradeUnlock", "Tutorial 6")]
    public void TutorialsUnlockTheirWeapon(int level, string key, string page)
    {
        Level("Level", level, "Score", 1f);
        // The page shows and the unlock key is saved as soon as the level loads. Level 3 swaps the
        // missile picture, level 6 shows the helper and level 10 unlocks the grenade picture.
        Assert.True(Shown(page));
        Assert.Equal(1, Saved(key));
        Assert.True(level == 3 ? Picture("Missile") == "missile" : level == 6 ? Shown("Helper") : Picture("Grenade") == "grenade");
    }

    [Fact]
    public void EachPhaseSpawnsItsEnemiesAfterItsDelayAtItsRate()
    {
        Game game = Level("Level", 4, "Score", 1f, "HealthUpgrade", 6);
        // Level 4's first Bomber appears between 0.9 and 1.1 s and the second one 3 s later. The
        // first Ship appears only between 4.1 and 7.1 s.
        game.Wait(0.9f);
        Assert.Equal(0, Count("Bomber(Clone)"));
        game.Wait(0.2f);
        Assert.Equal(1, Count("Bomber(Clone)"));
        game.Wait(3);
        Assert.Equal(2, Count("Bomber(Clone)"));
        Assert.Equal(0, Count("Ship(Clone)"));
        game.Wait(3);
        Assert.Equal(1, Count("Ship(Clone)"));
    }

    [Fact]
    public void AKilledEnemyIsReusedAndWinsNothingWhileTheLevelSpawns()
    {
        Game game = LevelOne("PlayerUpgrade", 6);
        // With PlayerUpgrade 6 the first Gunner dies within 2.8 s. After 1.3 s more, exactly one
        // Gunner clone is shown, and the level is neither won nor saved as passed.
        Until(game, () => Controller.EnemiesDead == 1, 2.8f);
        game.Wait(1.3f);
        Assert.False(Controller.Win);
        Assert.False(Shown("Result Board"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level", 1));
        Assert.Equal(1, Count("Gunner(Clone)"));
        Assert.True(Shown("Gunner(Clone)"));
    }

    [Fact]
    public void EnemiesEnterFromTheRightAndAttackTheWall()
    {
        Game game = Level("Level", 7, "Score", 1f, "HealthUpgrade", 6);
        game.Wait(1.1f);
        // At 1.1 s the Ship is still beyond x = 8.9. At 8.1 s it sits exactly at (4, 3.8);
        // Assert.Equal can test this because the stub's Vector3 equality is exact and MoveTowards
        // returns the target itself once it is within reach.
        Assert.True(Obj("Ship(Clone)").transform.position.x > 8.9f);
        game.Wait(7);
        Assert.Equal(new Vector3(4, 3.8f), Obj("Ship(Clone)").transform.position);
        Assert.True(Count("Mini Bomber(Clone)") > 0);
        game.Wait(12);
        Assert.True(Count("Enemy Bullet(Clone)") > 0);
        Assert.True(Count("Enemy Rocket(Clone)") > 0);
        // By 20.1 s the enemies have fired bullets and rockets, and the wall, which starts at 250
        // with HealthUpgrade 6, has lost HP.
        Assert.True(int.Parse(Text("Wall HP")) < 250);
    }

    [Fact]
    public void ThePlayerShootsWhereTheScreenIsTouched()
    {
        Game game = Level("Level", 4, "Score", 1f);
        // Holding the touch fires one bullet at once, along an arm that must aim at (4.44, 2.5),
        // and a second bullet by 0.5 s. At 1.5 s after release, no bullet is still active.
        game.Touch(1440, 810);
        Assert.Equal(1, Count("Bullet(Clone)"));
        Transform arm = Obj("Player").transform.GetChild(0);
        Aims(arm, new Vector3(4.44f, 2.5f));
        Assert.Equal(0, (Obj("Bullet(Clone)").transform.right - arm.right).magnitude, 2);
        game.Wait(0.5f);
        Assert.Equal(2, Count("Bullet(Clone)"));
        game.Release();
        game.Wait(1.5f);
        Assert.Equal(0, Active("Bullet(Clone)"));
    }

    [Fact]
    public void PlayerUpgradeShootsMoreBulletsFaster()
    {
        Game game = Level("Level", 4, "Score", 1f, "PlayerUpgrade", 6);
        game.Touch(1440, 810);
        // PlayerUpgrade 6 fires three bullets a shot, and 15 bullets after 0.5 s means four more
        // volleys of three in that half second.
        Assert.Equal(3, Count("Bullet(Clone)"));
        game.Wait(0.5f);
        Assert.Equal(15, Count("Bullet(Clone)"));
    }

    [Fact]
    public void AHitDamagesAndAKillExplodesDropsCoinsAndScores()
    {
        Game game = LevelOne();
        Transform bar = null;
        // The first hit halves the HP bar. The kill then raises the score from 1 to 101, shows an
        // explosion, drops two coins and gives the First Blood medal.
        Until(game, () => (bar = Obj("HP Bar")?.transform) != null && bar.localScale.x < 1);
        Assert.Equal(0.5f, bar.localScale.x);
        Until(game, () => Controller.EnemiesDead == 1);
        Assert.Equal("SCORE\n101", Text("Score"));
        Assert.True(Shown("Explosion(Clone)"));
        Assert.Equal(2, Count("Coin(Clone)"));
        Assert.Equal(1, Saved("First Blood"));
        Assert.True(Shown("Medal First Blood"));
    }

    [Fact]
    public void KillAndCoinMedalsComeAtTheirCounts()
    {
        // Starting one kill short of 100 and two coins short of 200, the first kill gives the
        // 100-kill medal. The coin medal comes once the dropped coins are counted, within 3 s of
        // plain waiting, and neither higher medal is given.
        Game game = LevelOne("EnemiesDead", 99, "CoinsReached", 198f);
        Until(game, () => Controller.EnemiesDead == 100);
        Assert.Equal(1, Saved("Destroy 100 enemies"));
        Assert.True(Shown("Medal Destroy 100 enemies"));
        Assert.Equal(0, Saved("Collect 200 coins"));
        Until(game, () => Controller.CoinsReached >= 200, 3, false);
        Assert.Equal(1, Saved("Collect 200 coins"));
        Assert.Equal(0, Saved("Destroy 300 enemies"));
        Assert.Equal(0, Saved("Collect 500 coins"));
    }

    [Fact]
    public void CoinsFlyToTheCounterAndAddCoinFactor()
    {
        Game game = LevelOne("Coin", 10f);
        Until(game, () => Controller.EnemiesDead == 1);
        Vector3 start = Obj("Coin(Clone)").transform.position;
        game.Wait(0.2f);
        // 0.2 s after the kill, the coin is nearer to (-8, 4.5) than where it dropped. After 2 s
        // more, no coin is active and the count has gone from 10 to 14, which is 2 for each of the
        // two coins.
        Assert.True((Obj("Coin(Clone)").transform.position - new Vector3(-8, 4.5f)).magnitude < (start - new Vector3(-8, 4.5f)).magnitude);
        game.Wait(2);
        Assert.Equal("14", Text("Coins"));
        Assert.Equal(0, Active("Coin(Clone)"));
    }

    [Fact]
    public void KillingTheLastEnemyWinsTheLevel()
    {
        Game game = LevelOne();
        // Two kills from a score of 1 make 201. The level is saved as 2 and the score as 201, but
        // the seven-level medal is not given.
        Until(game, () => Shown("Result Board"));
        Assert.Equal("VICTORY", Text("Result"));
        Assert.Equal("SCORE\n201", Text("Result Score"));
        Assert.Equal(2, Saved("Level"));
        Assert.Equal(201, PlayerPrefs.GetFloat("Score"));
        Assert.True(Playing("Win"));
        Assert.Equal(0, Saved("Win 7 levels"));
    }

    [Fact]
    public void WinningLevelSevenGivesItsMedal()
    {
        Game game = Level("Level", 7, "Score", 1f, "HealthUpgrade", 6);
        // There is no fighting here: with HealthUpgrade 6, plain waiting ends level 7 in a victory
        // within 40 s, and that victory gives the Win 7 levels medal.
        Until(game, () => Shown("Result Board"), 40, false);
        Assert.Equal("VICTORY", Text("Result"));
        Assert.Equal(1, Saved("Win 7 levels"));
    }

    [Fact]
    public void TheLastLevelShowsTheWinAllPanel()
    {
        Game game = Start("Score", 1f, "PlayerUpgrade", 6, "HealthUpgrade", 6);
        // The level is set after the menu loads and before Play, so Play starts level 20. Winning
        // it shows the Win All Levels panel instead of the result board, and Level stays 20.
        PlayerPrefs.SetInt("Level", 20);
        game.Click("Play");
        Until(game, () => Shown("Win All Levels"), 60);
        Assert.Equal(1, Saved("Win all levels"));
        Assert.Equal(20, Saved("Level"));
        Assert.False(Shown("Result Board"));
    }

    [Fact]
    public void EnemiesBreakTheWallToADefeat()
    {
        Game game = Level("Level", 2, "Score", 1f);
        // Level 2 has one tutorial page, closed by OK. With no fighting and no HealthUpgrade, the
        // wall falls within 40 s.
        game.Click("OK");
        Until(game, () => Shown("Result Board"), 40, false);
        Assert.Equal("DEFEAT", Text("Result"));
        Assert.Equal("0", Text("Wall HP"));
        Assert.Equal("wall broken", Wall);
        Assert.True(Obj("Wall").GetComponent<Animation>().isPlaying);
        Assert.True(Playing("Lose"));
        Assert.False(Playing("Music"));
        // After the defeat the Brute stays put for 2 s, and the saved level stays at 2.
        Vector3 brute = Obj("Brute(Clone)").transform.position;
        game.Wait(2);
        Assert.Equal(brute, Obj("Brute(Clone)").transform.position);
        Assert.Equal(2, Saved("Level"));
    }

    [Fact]
    public void TheWallCracksAt65And30AndFallsAt0()
    {
        Game game = Level("Level", 5, "Score", 1f);
        // Traced from 100 HP: 34 leaves 66 (wall), 1 more leaves 65 (cracked), 34 leaves 31 (still
        // cracked) and 1 leaves 30 (broken, with the animation not yet playing). A hit of 40 then
        // goes below zero, which is shown as 0, and starts the animation; DEFEAT follows within
        // 1.1 s.
        Hit(34);
        Assert.Equal("wall", Wall);
        Hit(1);
        Assert.Equal("wall cracked", Wall);
        Hit(34);
        Assert.Equal("wall cracked", Wall);
        Hit(1);
        Assert.Equal("wall broken", Wall);
        Assert.False(Obj("Wall").GetComponent<Animation>().isPlaying);
        Hit(40);
        Assert.Equal("0", Text("Wall HP"));
        Assert.True(Obj("Wall").GetComponent<Animation>().isPlaying);
        game.Wait(1.1f);
        Assert.Equal("DEFEAT", Text("Result"));
    }

    [Fact]
    public void MissileRainFiresThreeRocketsAndCountsEachForTheMedal()
    {
        Game game = Level("Level", 5, "Score", 1f, "MissileUpgradeUnlock", 1, "MissilesUsed", 26);
        // MissilesUsed counts rockets, not clicks: 26 plus three rockets gives 29. The three
        // Rocket objects are inactive again by 2 s, the cooldown has ended by 5.1 s, and the next
        // click reaches 30 and the medal.
        game.Click("Missile");
        Assert.Equal(3, Active("Rocket"));
        Assert.Equal(29, Controller.MissilesUsed);
        Assert.True(Shown("Missile Cooldown"));
        game.Wait(2);
        Assert.Equal(0, Active("Rocket"));
        Assert.True(Count("Explosion(Clone)") >= 3);
        game.Wait(3.1f);
        Assert.False(Shown("Missile Cooldown"));
        game.Click("Missile");
        Assert.Equal(30, Controller.MissilesUsed);
        Assert.Equal(1, Saved("Launch 30 missiles"));
        Assert.True(Shown("Medal Launch 30 missiles"));
    }

    [Fact]
    public void TheTopMissileUpgradeFiresFiveStrongerRocketsWithACooldownThatIgnoresTaps()
    {
        Game game = Level("Level", 5, "Score", 1f, "MissileUpgradeUnlock", 1, "MissileUpgrade", 6);
        game.Click("Missile");
        Assert.Equal(5, Active("Big Rocket"));
        // The top upgrade fires five Big Rockets of 300 damage each. A tap 0.5 s later fires
        // nothing, so the count stays at 5, while a tap 1.1 s after the first fires five more,
        // making 10.
        Assert.Equal(300, Obj("Big Rocket").GetComponent<Bullet>().damage);
        game.Wait(0.5f);
        game.Click("Missile");
        Assert.Equal(5, Controller.MissilesUsed);
        game.Wait(0.6f);
        game.Click("Missile");
        Assert.Equal(10, Controller.MissilesUsed);
    }

    [Fact]
    public void AGrenadeIsThrownWithACooldownAndExplodesOnTheGround()
    {
        Game game = Level("Level", 13, "Score", 1f, "GrenadeUpgradeUnlock", 1, "GrenadeUsed", 9);
        // GrenadeUsed 9 plus this throw reaches the 10-grenade medal at once. The grenade is past
        // x = 0 at 1.5 s and has exploded and hidden by 1.9 s, and a click right then throws
        // nothing.
        game.Click("Grenade");
        Assert.True(Shown("Hand Grenade"));
        Assert.True(Shown("Grenade Cooldown"));
        Assert.Equal(1, Saved("Launch 10 grenades"));
        Assert.True(Shown("Medal Launch 10 grenades"));
        game.Wait(1.5f);
        Assert.True(Obj("Hand Grenade").transform.position.x > 0);
        game.Wait(0.4f);
        Assert.False(Shown("Hand Grenade"));
        Assert.True(Shown("Explosion(Clone)"));
        game.Click("Grenade");
        Assert.False(Shown("Hand Grenade"));
    }

    [Fact]
    public void TheTopGrenadeUpgradeCoolsDownInASecondAndAHalf()
    {
        Game game = Level("Level", 13, "Score", 1f, "GrenadeUpgradeUnlock", 1, "GrenadeUpgrade", 6);
        game.Click("Grenade");
        // With GrenadeUpgrade 6 the cooldown ends between 1.4 and 1.6 s.
        game.Wait(1.4f);
        Assert.True(Shown("Grenade Cooldown"));
        game.Wait(0.2f);
        Assert.False(Shown("Grenade Cooldown"));
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(3, 1)]
    [InlineData(6, 3)]
    public void GrenadeUpgradeGivesItsBounces(int upgrade, int bounces)
    {
        Game game = Level("Level", 13, "Score", 1f, "GrenadeUpgradeUnlock", 1, "GrenadeUpgrade", upgrade);
        game.Click("Grenade");
        var body = Obj("Hand Grenade").GetComponent<Rigidbody2D>();
        int seen = 0;
        // A bounce is counted on each step where the vertical velocity turns from negative to
        // positive. Because falling starts at 0, the first step never counts. Upgrades 1, 3 and 6
        // give 0, 1 and 3 bounces.
        for (float falling = 0; Shown("Hand Grenade"); game.Wait(Game.Step))
        {
            if (falling < 0 && body.velocity.y > 0) seen++;
            falling = body.velocity.y;
        }
        Assert.Equal(bounces, seen);
    }

    [Fact]
    public void TheHelperShootsTheEnemyItSeesAndLeavesOnDefeat()
    {
        Game game = Level("Level", 5, "Score", 1f, "HelperUpgradeUnlock", 1, "HelperUpgrade", 3);
        // After 4 s the helper's arm aims at the Big Gunner, and at least four bullets exist, an
        // even number of them. A 200 hit then ends the level and hides the helper.
        game.Wait(4);
        Aims(Obj("Helper").transform.GetChild(0), Obj("Big Gunner(Clone)").transform.position);
        Assert.True(Count("Bullet(Clone)") >= 4);
        Assert.True(Count("Bullet(Clone)") % 2 == 0);
        Hit(200);
        Assert.False(Shown("Helper"));
    }

    [Fact]
    public void EffectsShowWhereTheyHappenHideAndAreReused()
    {
        Game game = Level("Level", 5, "Score", 1f);
        // The explosion shows where the event put it, is still up at 0.4 s and hidden by 0.6 s.
        // The next event shows the same object at the new place, so there is still one clone.
        EventManager.Instance.EffectEvent(Events.EXPLODE, new Vector3(1, 2));
        GameObject explosion = Obj("Explosion(Clone)");
        Assert.Equal(new Vector3(1, 2), explosion.transform.position);
        game.Wait(0.4f);
        Assert.True(explosion.activeSelf);
        game.Wait(0.2f);
        Assert.False(explosion.activeSelf);
        EventManager.Instance.EffectEvent(Events.EXPLODE, new Vector3(3, 0));
        Assert.True(explosion.activeSelf);
        Assert.Equal(new Vector3(3, 0), explosion.transform.position);
        Assert.Equal(1, Count("Explosion(Clone)"));
    }

    [Fact]
    public void MedalNoticesHideAfterTwoAndAHalfSeconds()
    {
        Game game = Level("Level", 5, "Score", 1f);
        // Medal 0 is the First Blood notice, and it hides between 2.4 and 2.6 s.
        UIManager.Instance.GetMedal(0);
        game.Wait(2.4f);
        Assert.True(Shown("Medal First Blood"));
        game.Wait(0.2f);
        Assert.False(Shown("Medal First Blood"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeAndRestartGoOn()
    {
        Game game = Level("Level", 5, "Score", 1f);
        game.Wait(2);
        Vector3 enemy = Obj("Big Gunner(Clone)").transform.position;
        // With timeScale at 0, the Big Gunner stays put for 3 s and no second one appears. Resume
        // sets timeScale back to 1 and the Gunner moves again. Restart also sets it to 1 and
        // reloads the same stage with no Big Gunner yet.
        game.Click("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Pause Board"));
        game.Wait(3);
        Assert.Equal(enemy, Obj("Big Gunner(Clone)").transform.position);
        Assert.Equal(1, Count("Big Gunner(Clone)"));
        game.Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Pause Board"));
        game.Wait(0.5f);
        Assert.NotEqual(enemy, Obj("Big Gunner(Clone)").transform.position);
        game.Click("Pause");
        game.Click("Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Count("Big Gunner(Clone)"));
        Assert.Equal("Stage 5", Text("Stage"));
    }

    [Fact]
    public void AfterAWinTheShopButtonSavesTheRunAndOpensTheShop()
    {
        Game game = LevelOne("Coin", 10f);
        Until(game, () => Shown("Result Board"));
        // One second after the win, both kills' coins are counted: 10 plus 4 for each kill gives
        // 18. Shop saves that coin total and EnemiesDead as 2, opens the Menu scene's shop panel,
        // and leaves GoToShop at 0.
        game.Wait(1);
        float coins = Controller.CurrentCoin;
        game.Click("Shop");
        Assert.Equal("Menu", EngineHost.ActiveScene);
        Assert.True(Shown("Shop Panel"));
        Assert.Equal(0, Saved("GoToShop"));
        Assert.Equal(18, coins);
        Assert.Equal(coins, PlayerPrefs.GetFloat("Coin"));
        Assert.Equal(2, Saved("EnemiesDead"));
    }

    [Fact]
    public void AfterADefeatTheMenuButtonSavesNothing()
    {
        Game game = LevelOne("Coin", 10f);
        // The run had reached 14 coins and one kill, but Menu after a defeat leaves Coin at 10 and
        // saves neither EnemiesDead nor CoinsReached.
        Until(game, () => Controller.EnemiesDead == 1);
        game.Wait(2);
        Assert.Equal(14, Controller.CurrentCoin);
        Hit(100);
        game.Wait(1.1f);
        game.Click("Menu");
        Assert.True(Shown("Main Menu"));
        Assert.Equal(10, PlayerPrefs.GetFloat("Coin"));
        Assert.Equal(0, Saved("EnemiesDead"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("CoinsReached"));
    }

    [Fact]
    public void InGameSoundTurnsOffAndOn()
    {
        Game game = Level("Level", 5, "Score", 1f);
        Assert.True(Playing("Music"));
        // Turning sound off saves Sound as 0, stops the music and keeps later sounds such as the
        // impact from playing. Turning it back on restarts the music and plays the click.
        game.Click("Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.Equal("sound off", Picture("Sound"));
        Assert.False(Playing("Music"));
        SoundManager.Instance.PlayAudio(SoundManager.Instance.impactAS);
        Assert.False(Playing("Impact"));
        game.Click("Sound");
        Assert.Equal("sound on", Picture("Sound"));
        Assert.True(Playing("Music"));
        Assert.True(Playing("Click"));
    }

    [Fact]
    public void TheInterstitialShowsOnPauseAndOnTheResultBoardAndReloads()
    {
        Game game = Level("Level", 5, "Score", 1f);
        Assert.True(gecisreklam.Instance.gameObject.activeInHierarchy);
        game.Click("Pause");
        game.Click("Resume");
        Hit(200);
        game.Wait(1.1f);
        Assert.True(Shown("Result Board"));
        // Two interstitials are logged as shown: one for the pause and one for the result board.
        Assert.Equal(2, game.Log.Count(line => line.StartsWith("Interstitial ad") && line.EndsWith(" shown")));
    }
}
