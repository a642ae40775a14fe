/*
 * Drives the main-menu scene through a GameHost and checks the results in three places:
 * PlayerPrefs, the Strat singleton and the active scene index, plus the state that each named
 * object reports through Shown. Each test seeds integer prefs before the scene starts. Several
 * tests then build a second GameHost on the same PrefsFile, which restarts scene 2 with the stored
 * state carried over and is how the once-a-day rules are checked. Each test waits briefly after
 * starting, so the scene's start-up code has run before the first click or assertion.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Scene 2, the main menu: sign-in, equipment, upgrades, store, forging choice, worlds and levels.</summary>
public class MenuTests
{
    [Fact]
    public void DailySignInGivesFiftyGoldOnceADay()
    {
        var host = Play.Scene(2);
        host.Wait(0.1f);
        // On the first start with empty prefs, the dengLu object is reported inactive; the claim
        // is made only after the restart below.
        Assert.Contains("active False", host.Shown("dengLu"));
        // A new host on the same PrefsFile restarts the scene with whatever the previous run
        // stored.
        host = new GameHost(host.PrefsFile);
        host.Start(2);
        host.Run("wait 0.1\nclick reviceButton");
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        // A white slot_1 and a grey slot_2 show that one day has been claimed and the next is
        // still open.
        Assert.Contains("color (1, 1, 1, 1)", host.Shown("slot_1"));
        Assert.Contains("color (0.7, 0.7, 0.7, 1)", host.Shown("slot_2"));
        Assert.Contains("interactable False", host.Shown("reviceButton"));
        // The regex checks only the shape of the countdown label, three two-digit groups, not its
        // value.
        Assert.Matches(new Regex("text \"\\d\\d:\\d\\d:\\d\\d\""), host.Shown("reviceText"));

        // A third start on the same file and day keeps the button disabled, so the reward cannot
        // be claimed twice.
        host = new GameHost(host.PrefsFile);
        host.Start(2);
        host.Wait(0.1f);
        Assert.Contains("interactable False", host.Shown("reviceButton"));
    }

    [Fact]
    public void AClaimOnALaterDayCountsOnAndAfterThirtyStartsAgain()
    {
        var host = Play.Host();
        PlayerPrefs.SetInt("denglu_1", 1);
        PlayerPrefs.SetInt("SignNum", 30);
        // lastDay is written with DateTime.ToString in the current culture, one day back, so the
        // claim counts as a later day.
        PlayerPrefs.SetString("lastDay", DateTime.Now.AddDays(-1).ToString());
        host.Start(2);
        host.Run("wait 0.1\nclick reviceButton");
        // With SignNum at 30, the next claim wraps it to 1 rather than going on to 31.
        Assert.Equal(1, PlayerPrefs.GetInt("SignNum"));
        Assert.Contains("color (0.7, 0.7, 0.7, 1)", host.Shown("slot_30"));
        Assert.Contains("color (1, 1, 1, 1)", host.Shown("slot_1"));
    }

    [Fact]
    public void AForgedSwordIsEquippedAndAnUnforgedOneShowsTheNotice()
    {
        // knife_2 set to 1 marks the second sword as forged, so the first rightBut click equips
        // it.
        var host = Play.Scene(2, ("knife_2", 1));
        host.Run("wait 0.1\nclick rightBut");
        // The doubled backslash matches the escaped line break as it appears in the Shown report.
        Assert.Contains("生命\\n150", host.Shown("HPText"));
        Assert.Contains("攻击力\\n105", host.Shown("AttackPowerText"));
        Assert.Equal(1, PlayerPrefs.GetInt("knifeTexture"));
        Assert.Equal(105f, PlayerPrefs.GetFloat("playerAttackKnife"));
        // The next sword is unforged, so the notice appears and both the stats and knifeTexture
        // keep the values of the forged sword.
        host.Execute("click rightBut");
        Assert.Contains("active True", host.Shown("knifeText"));
        Assert.Contains("生命\\n150", host.Shown("HPText"));
        Assert.Equal(1, PlayerPrefs.GetInt("knifeTexture"));
    }

    [Fact]
    public void UpgradesCostAGoldEachAndStopWithoutGold()
    {
        var host = Play.Scene(2, ("gold", 2));
        // Two gold pays for the first two clicks only, one HP step and one attack step; the third
        // click finds no gold and changes nothing.
        host.Run("wait 0.1\nclick HPJia\nclick attackJia\nclick HPJia\nwait 0.1");
        Assert.Equal(51f, PlayerPrefs.GetFloat("playerHP"));
        Assert.Equal(51f, PlayerPrefs.GetFloat("playerHPKnife"));
        Assert.Equal(6f, PlayerPrefs.GetFloat("playerAttackKnife"));
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        Assert.Contains("text \"51\"", host.Shown("hp"));
    }

    [Fact]
    public void TheStoreSellsAtFiftyAModelIndexWhileGoldLasts()
    {
        var host = Play.Scene(2, ("gold", 120));
        // The store steps right three times to a model priced at 150, more than the 120 held, so
        // buying is blocked.
        host.Run("wait 0.1\nclick forgingOpenBut\nclick ForgingrightBut\nclick stroeBut\nclick StorerightBut\nclick StorerightBut\nclick StorerightBut");
        Assert.Contains("text \"150\\n金币不够\\n不能购买\"", host.Shown("StoreText"));
        Assert.Contains("interactable False", host.Shown("StoreBuyBut"));
        host.Run("click StoreleftBut\nclick StoreleftBut\nclick StoreBuyBut\nwait 0.1");
        // Going back two steps reaches model 2, and buying it costs 50: 120 − 50 = 70.
        Assert.Equal(70, PlayerPrefs.GetInt("gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("Storeknife_2"));
        Assert.Contains("text \"已购买模型\"", host.Shown("StoreText"));
        // The forging page is on the same model, so buying it enables ForgingBut.
        Assert.Contains("interactable True", host.Shown("ForgingBut"));
        Assert.Contains("text \" X 70\"", host.Shown("glod"));
    }

    [Fact]
    public void ForgingIsChosenOnlyForABoughtUnforgedModel()
    {
        // Model 3 is bought and forged, model 4 is bought only, and model 2 is neither, so each
        // step right meets a different case.
        var host = Play.Scene(2, ("Forgingknife_3", 1), ("knife_3", 1), ("Forgingknife_4", 1));
        host.Run("wait 0.1\nclick forgingOpenBut\nclick ForgingrightBut");
        Assert.Contains("text \"未购买模型\"", host.Shown("ForgingknifeText"));
        Assert.Contains("interactable False", host.Shown("ForgingBut"));
        host.Execute("click ForgingrightBut");
        Assert.Contains("text \"以锻造\"", host.Shown("ForgingknifeText"));
        Assert.Contains("interactable False", host.Shown("ForgingBut"));
        host.Run("click ForgingrightBut\nclick ForgingBut");
        // The fourth model is stored as 3, one below the suffix of its keys.
        Assert.Equal(3, PlayerPrefs.GetInt("Forgingknife"));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ALevelOpensOnceLevenMixReachesItAndStartsItsBattle()
    {
        // The numbers in this test and the next fit six levels per world: level 8 is the second
        // level of world 2, and level 13 is the first level of world 3.
        var host = Play.Scene(2, ("levenMix", 8));
        host.Run("wait 0.1\nclick LevenrightBut\nwait 0.1");
        Assert.Contains("text \"2/6\"", host.Shown("LevenText"));
        Assert.Contains("sprite world_2", host.Shown("LevenPanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("backgroundImage"));
        Assert.Contains("interactable True", host.Shown("Leven_2"));
        Assert.Contains("interactable False", host.Shown("Leven_3"));
        host.Execute("click Leven_2");
        Assert.Equal(8, PlayerPrefs.GetInt("leven"));
        // Starting a level sets the battle's monster HP in Strat before scene 4 loads.
        Assert.Equal(2700, Strat.Instance.mousterHP);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PlayStartsTheNewestLevelInItsWorld()
    {
        var host = Play.Scene(2, ("levenMix", 13));
        // play starts the level equal to levenMix and picks that level's world for the background.
        host.Run("wait 0.1\nclick play");
        Assert.Equal(13, Strat.Instance.leven);
        Assert.Equal(8000, Strat.Instance.mousterHP);
        Assert.Equal(3, PlayerPrefs.GetInt("backgroundImage"));
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LabelsFollowStratAndTheSwordSpins()
    {
        var host = Play.Scene(2);
        host.Wait(0.1f);
        Assert.Contains("active False", host.Shown("ForgingPanel"));
        // Writing Strat's gold directly, without a click, shows that the label is refreshed from
        // Strat while frames run.
        Strat.Instance.gold = 77;
        host.Wait(1);
        Assert.Contains("text \" X 77\"", host.Shown("glod"));
        // The rotation is read after 1.1 s of game time in all; 33 degrees fits a steady 30
        // degrees a second.
        Assert.Contains("rotation (0, 33, 0)", host.Shown("knifeModel"));
        Assert.Contains("rotation (0, 0, 33)", host.Shown("knifeModel_1"));
    }
}
