/*
 * Tests for how scoreKeeper and CurrencyTracker react to pickups, damage, checkpoints, level
 * completion and spending. Each test starts with Reset for a fresh engine and log, seeds
 * PlayerPrefs, and builds the player through Dude or Make. It then drives the code with
 * SendMessage and direct calls, and advances time with Engine.Run so timed steps can finish.
 * Results are read from HUD text, PlayerPrefs, active flags, tweens and the captured console log.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class ScoreTests
{
    [Fact]
    public void LevelStartsFromWhatPlayerPrefsHold()
    {
        Reset();
        // These keys must be set before Dude, because the level number "3" passed to Dude picks
        // which "pointscore" key is shown as the stage high.
        PlayerPrefs.SetInt("pointscore3", 500);
        PlayerPrefs.SetInt("jigTotal", 7);
        PlayerPrefs.SetInt("highestBeat", 2);
        PlayerPrefs.SetInt("game high", 900);
        var (_, sk, _) = Dude("3");
        Assert.Equal(3, sk.levelBeat);
        Assert.Equal(2, sk.highestBeat);
        Assert.Equal(900, sk.gameHigh);
        Assert.Equal("stage3", sk.thisLevel);
        Assert.Equal("500", sk.stageHighGUI.text);
        Assert.Equal("x7", sk.jigTotalGUI.text);
        Assert.Equal("0/3", sk.bluedbGUI.text);
        Assert.True(Tween(sk.fader, "fadeIn"));
        Assert.False(sk.vdayHudObject.active || sk.controls.active || sk.HUDhighScore.active);
        // The on-screen controls appear only after about two seconds, so the second group of
        // checks waits for them.
        Engine.Run(2);
        Assert.True(sk.controls.active && sk.pop.isPlaying);
        Assert.False(sk.fireButton.active || sk.flyButton.active);
    }

    [Fact]
    public void LevelWithoutANumberFailsToStart()
    {
        Reset();
        PlayerPrefs.SetString("gotoLevel", "one");
        // "one" has no level number, so the exception is only visible in the captured console
        // output, not as a thrown error here.
        new GameObject("dude").AddComponent<scoreKeeper>();
        Assert.Contains("FormatException", Log.ToString());
    }

    [Fact]
    public void PickupsScoreAndSaveTheStageHigh()
    {
        Reset();
        PlayerPrefs.SetInt("pointscore1", 200);
        var (_, sk, _) = Dude();
        sk.SendMessage("Candy");
        Assert.Equal("X1", sk.dbGUI.text);
        Assert.Equal("1", sk.orbsGUI.text);
        // A Candy pickup leaves the saved stage high at 200, so its score stays at or below that
        // value.
        Assert.Equal(200, PlayerPrefs.GetInt("pointscore1"));
        sk.SendMessage("Present");
        Assert.Equal("1/3", sk.bluedbGUI.text);
        Assert.Equal(1, PlayerPrefs.GetInt("jigTotal"));
        // After the Present the saved high is 1100, so the five pickups that follow must add 1230
        // to reach 2330.
        Assert.Equal(1100, PlayerPrefs.GetInt("pointscore1"));
        foreach (string pickup in new[] { "PresentnotCollected", "baddiePoint100", "baddiePointBoss", "tenPoints", "blockPoint20" })
            sk.SendMessage(pickup);
        Assert.Equal(2330, sk.score);
        Assert.Equal("2330", sk.scoreGUI.text);
        Assert.Equal("2330", sk.stageHighGUI.text);
        Assert.Equal(2330, PlayerPrefs.GetInt("pointscore1"));
        Assert.True(sk.breakIce.isPlaying);
    }

    [Fact]
    public void DamageHidesHeartsUntilDeath()
    {
        Reset();
        var (_, sk, _) = Dude();
        // Health starts at 4 here, so one hit hides only the fourth heart.
        sk.SendMessage("ApplyDamage", 1);
        Assert.Equal(3, sk.health);
        Assert.True(!sk.health4.active && sk.redSquare.renderer.enabled && Tween(sk.cam2, "Shake"));
        sk.SendMessage("ApplyDamage", 1);
        // The second hit comes at once and changes nothing: takeDamage is off for a while after a
        // hit.
        Assert.Equal(3, sk.health);
        Engine.Run(0.2f);
        Assert.False(sk.redSquare.renderer.enabled || sk.takeDamage);
        // After about 1.2 seconds in total, hits land again. This one hides the third heart,
        // leaving health at 2, so the later hit of 2 brings health to 0.
        Engine.Run(1);
        sk.SendMessage("ApplyDamage", 1);
        Assert.False(sk.health3.renderer.enabled);
        Engine.Run(1.2f);
        sk.SendMessage("ApplyDamage", 2);
        Assert.Equal(0, sk.health);
        Assert.False(sk.health1.renderer.enabled || sk.gameObject.active || sk.pauseScriptAccess.canPause || sk.PauseMenu.needsPause);
        Assert.True(sk.menuDeath.active && sk.diedSound.isPlaying && Tween(sk.fader, "menuHalfFade"));
        Assert.False(sk.menuDeathChP.active);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void DeathAfterACheckpointOffersTheCheckpointMenu(int saved)
    {
        Reset();
        var (_, sk, _) = Dude();
        PlayerPrefs.SetInt("checkPointSave", saved);
        // With takeDamage off, OnDeath does nothing. This is why the object stays active at the
        // first check.
        sk.takeDamage = false;
        sk.SendMessage("OnDeath");
        Assert.True(sk.gameObject.active);
        sk.takeDamage = true;
        sk.SendMessage("OnDeath");
        // Checkpoint save values 1 and 2 both lead to the checkpoint death menu instead of the
        // plain death menu.
        Assert.True(sk.menuDeathChP.active && !sk.menuDeath.active && !sk.gameObject.active);
    }

    [Fact]
    public void CheckpointsSaveSpawnAndReload()
    {
        Reset();
        var (pc, sk, _) = Dude();
        At("spawnPoint", 1);
        At("checkPoint", 50);
        sk.score = 300;
        sk.orbsCurr = 4;
        sk.blueDScore = 2;
        // The 300, 4 and 2 stored here are only restored when spawning from checkpoint 2. A save
        // value of 0 spawns at "spawnPoint" and keeps the cleared score.
        sk.saveStatsRestart();
        sk.score = sk.orbsCurr = sk.blueDScore = 0;
        sk.levelSpawn();
        Assert.Equal(1, sk.transform.position.x);
        Assert.Equal(0, sk.score);
        sk.checkPointSave = 2;
        sk.levelSpawn();
        Assert.Equal(50, sk.transform.position.x);
        Assert.Equal(300, sk.score);
        Assert.Equal("4", sk.orbsGUI.text);
        Assert.Equal("2/3", sk.bluedbGUI.text);

        pc.zpos = 3;
        pc.switchDudes();
        // Waiting 1.1 seconds lets the switch finish, so checkPointLoad can be seen undoing it:
        // zpos returns to 0 and switched is 1.
        Engine.Run(1.1f);
        sk.health = 1;
        sk.SendMessage("ApplyDamage", 1);
        sk.transform.position = Vector3.zero;
        sk.checkPointLoad();
        Assert.Equal(3, sk.health);
        Assert.Equal(50, sk.transform.position.x);
        Assert.True(sk.gameObject.active && sk.health1.renderer.enabled && sk.health3.renderer.enabled);
        Assert.True(sk.pauseScriptAccess.canPause && !sk.menuDeathChP.active && sk.gameMusic.audio.isPlaying);
        Assert.Equal(0, pc.zpos);
        Assert.Equal(1, pc.switched);
    }

    [Fact]
    public void HeartsRefillAndTheTwentiethOpensTheEndDoor()
    {
        Reset();
        var (pc, sk, cam) = Dude();
        sk.health = 1;
        sk.SendMessage("heart");
        Assert.Equal(3, sk.health);
        Assert.True(Tween(sk.health1, "popBack"));
        // The refilled hearts pop back one after another, so health3 starts its tween only within
        // the next 0.4 seconds.
        Assert.False(Tween(sk.health3, "popBack"));
        Engine.Run(0.4f);
        Assert.True(Tween(sk.health3, "popBack"));

        vday_endDoor door = Make<vday_endDoor>("enddoor");
        for (int i = 0; i < 19; i++)
            sk.SendMessage("vheart");
        // Nineteen vhearts are not enough, and the door opens only on the twentieth.
        Assert.False(Tween(door.gameObject, "open"));
        sk.SendMessage("vheart");
        Assert.Equal("20", sk.vdayHeartsGUI.text);
        Assert.True(Tween(door.gameObject, "open") && pc.noMoving && door.collider.enabled);
        // The door's collider turns off after 2 seconds, and the player can move again about half
        // a second after that.
        Engine.Run(2);
        Assert.False(door.collider.enabled);
        Assert.True(pc.noMoving);
        Engine.Run(0.5f);
        Assert.False(pc.noMoving);
    }

    [Fact]
    public void LevelCompleteCountsOrbsKeysAndTheNewHigh()
    {
        Reset();
        PlayerPrefs.SetInt("highestCloud", 5);
        PlayerPrefs.SetInt("pointscore1", 700);
        var (_, sk, _) = Dude("16");
        sk.score = 1000;
        sk.orbsCurr = 100;
        sk.blueDScore = 2;
        sk.SendMessage("beatLevel");
        Assert.True(sk.menulevelComplete.active && !sk.mainHud.active && !sk.PauseMenu.needsPause);
        Assert.Equal(1, PlayerPrefs.GetInt("complete16"));
        Assert.Equal(2, PlayerPrefs.GetInt("jigscore16"));
        Assert.Equal(16, PlayerPrefs.GetInt("highestBeat"));
        Assert.Equal(16, PlayerPrefs.GetInt("highestCloud"));
        Engine.Run(1);
        // In one second the 100 orbs count down to 83 on screen, with 1 currency banked.
        Assert.Equal("83", sk.orbsGUI.text);
        Assert.Equal(1, PlayerPrefs.GetInt("currency"));
        Engine.Run(3.25f);
        Assert.Equal("2/3 \n 2500", sk.keysBonus.text);
        // The final 6500 is the score of 1000, plus the 2500 bonus for two keys, plus an orb total
        // of 3000.
        Assert.Equal(3000, sk.orbsEnd);
        Engine.Run(0.5f);
        Assert.Equal("6500", sk.finalScoreGUI.text);
        Assert.Equal("New 6500", sk.stageHighGUI.text);
        Assert.True(sk.newHigh.active);
        Engine.Run(1);
        // The game high of 7200 is the new 6500 plus the stage's earlier 700. After this the
        // "level16cut" scene is loaded.
        Assert.Equal(7200, PlayerPrefs.GetInt("game high"));
        Assert.Equal("level16cut", Application.loadedLevelName);
        Assert.True(sk.menuCompleteButtons.active);
    }

    [Theory]
    [InlineData(0, 0, "0/3 \n 0 Points")]
    [InlineData(1, 1500, "1/3 \n 1500")]
    [InlineData(3, 5000, "3/3 \n 5000")]
    public void KeyBonusTiers(int keys, int bonus, string text)
    {
        Reset();
        var (_, sk, _) = Dude();
        sk.blueDScore = keys;
        sk.SendMessage("beatLevel");
        Engine.Run(1.6f);
        Assert.Equal(text, sk.keysBonus.text);
        Assert.Equal(bonus, sk.score);
        Assert.Equal(bonus > 0, sk.newHigh.active);
        // No level has loaded within 1.6 seconds.
        Assert.Null(Application.loadedLevelName);
    }

    [Fact]
    public void DragonDashEndsAtDeathAndReportsToGameCenter()
    {
        Reset();
        var (_, sk, _) = Dude();
        sk.setDragonGame();
        Assert.True(!sk.HUDpaperclips.active && sk.HUDhighScore.active);
        sk.score = 26000;
        sk.orbsCurr = 60;
        sk.health = 1;
        // In the dragon game a fatal hit opens the level-complete screen, not the death menu, and
        // no level is counted as beaten.
        sk.SendMessage("ApplyDamage", 1);
        Assert.True(sk.gameObject.active && !sk.menuDeath.active && sk.menulevelComplete.active);
        Assert.Equal(0, sk.keysBonus.gameObject.renderer.material.color.a);
        Assert.Same(sk.dragonTotals, sk.endTextureBG.renderer.material.mainTexture);
        Assert.Equal(0, PlayerPrefs.GetInt("highestBeat"));
        Engine.Run(5);
        Assert.False(sk.gameMusic);
        // The final score is 1600 above the 26000 score. It is reported under "dragndash" and
        // unlocks ddscore2 and gb1, but not ddscore3 or sb150.
        Assert.Equal("27600", sk.finalScoreGUI.text);
        string log = Log.ToString();
        Assert.Contains("reportScore 27600 to dragndash", log);
        Assert.Contains("reportAchievement ddscore2 100", log);
        Assert.Contains("reportAchievement gb1 100", log);
        Assert.DoesNotContain("ddscore3", log);
        Assert.DoesNotContain("sb150", log);
        Assert.False(sk.nextButton.active);
        // A second fatal hit leaves the final score unchanged.
        sk.SendMessage("ApplyDamage", 1);
        Engine.Run(5);
        Assert.Equal("27600", sk.finalScoreGUI.text);
    }

    [Fact]
    public void CurrencyIsShownAddedAndSpentWithinTheBalance()
    {
        Reset();
        PlayerPrefs.SetInt("currency", 4);
        CurrencyTracker tracker = Make<CurrencyTracker>("tracker");
        // The balance is still blank at 1.9 seconds and shown by 2.1 seconds.
        Engine.Run(1.9f);
        Assert.Equal("", tracker.currencyGUI.text);
        Engine.Run(0.2f);
        Assert.Equal("4", tracker.currencyGUI.text);
        int balance = 4;
        foreach (int n in new[] { 1, 2, 5, 10, 20, 100 })
        {
            tracker.SendMessage("add" + n);
            // The adds total 138, so the balance climbs from 4 to 142. The spends then total 39,
            // which leaves 103.
            Assert.Equal(balance += n, PlayerPrefs.GetInt("currency"));
        }
        foreach (int n in new[] { 1, 3, 5, 10, 20 })
        {
            tracker.SendMessage("spend" + n);
            Assert.Equal((balance -= n).ToString(), tracker.currencyGUI.text);
        }
        foreach (int n in new[] { 1, 3, 5, 10, 20 })
        {
            // The balance is one short of each price, so every spend is refused and the balance
            // stays the same.
            PlayerPrefs.SetInt("currency", n - 1);
            tracker.SendMessage("spend" + n);
            Assert.Equal(n - 1, PlayerPrefs.GetInt("currency"));
        }
    }
}
