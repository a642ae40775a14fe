/*
 * Drives the tutorial scene with scripted clicks, presses, drags and waits. It checks guide and
 * prompt texts, panel visibility, PlayerPrefs and the active scene. Guided, Cast and Hammer are
 * stages run in that order: Guided follows the guide to the forging canvas, Cast gathers seven
 * ores and melts and casts, and Hammer drags the hammer. Later tests reuse the earlier stages. The
 * waits line up with the scene's timed windows; the mistimed-melt test shows that a click 0.2 s
 * after the prompt fails where 1.3 s succeeds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Scene 1, the tutorial: the guide, the tutorial forging and the way to the first battle.</summary>
public class TutorialTests
{
    static GameHost Guided()
    {
        var host = Play.Scene(1);
        // Order matters: the first ForgingButton click only starts the guide, and the second,
        // after store, buy and out, opens the forging canvas.
        host.Run("wait 0.1\nclick ForgingButton\nclick StoreButton\nclick BuyButton\nclick OutButton\nclick ForgingButton\nwait 0.1");
        return host;
    }

    static string Prompt(GameHost host) { return host.Shown("promptText"); }

    /// <summary>Gathers the ores, melts at the right moment and casts the blank.</summary>
    static void Cast(GameHost host)
    {
        host.Execute("click promptPanel");
        ForgingTests.Gather(host, 7);
        // Between the prompt click and MeltPanel, 1.3 s lands the melt click in its window;
        // MeltPanel is then held for 10.5 s before release.
        host.Run("wait 1\nclick promptPanel\nwait 1.3\nclick MeltPanel\nwait 1.1\nclick promptPanel\npress MeltPanel\nwait 10.5\nrelease\nwait 1");
    }

    static void Hammer(GameHost host)
    {
        host.Run("wait 2.1\nclick promptPanel\npress player");
        // Eleven down-and-up drags of 60 units, each taking 0.1 s, make up the hammering.
        for (int i = 0; i < 11; i++) host.Run("drag 0 -60 0.1\ndrag 0 60 0.1");
        host.Run("release\nwait 3.1");
    }

    [Fact]
    public void TheGuideLeadsThroughStoreAndBuyingToTheForgingCanvas()
    {
        var host = Play.Scene(1);
        host.Run("wait 0.1\nclick ForgingButton");
        Assert.Contains("打开商店", host.Shown("noviceText"));
        // ForgingButton stays disabled while the guide waits for the store step.
        Assert.Contains("interactable False", host.Shown("ForgingButton"));
        host.Execute("click StoreButton");
        Assert.Contains("点击购买", host.Shown("noviceText"));
        host.Execute("click BuyButton");
        Assert.Contains("购买成功", host.Shown("noviceText"));
        host.Execute("click OutButton");
        Assert.Contains("点击锻造", host.Shown("noviceText"));
        host.Run("click ForgingButton\nwait 0.1");
        Assert.Contains("active False", host.Shown("Canvas_1"));
        Assert.Contains("请在在规定时间内", Prompt(host));
        // Reaching the forging canvas through the guide leaves Strat in tutorial mode.
        Assert.Equal(1, Strat.Instance.isNovice);
    }

    [Fact]
    public void TheTutorialForgingRunsFromGatheringToTheEndPanel()
    {
        var host = Guided();
        Cast(host);
        Assert.Contains("active True", host.Shown("melt"));
        Assert.Contains("materials knifeMater", host.Shown("blank"));
        // The hammer prompt appears 2.1 s after the cast ends.
        host.Wait(2.1f);
        Assert.Contains("拖动锤子", Prompt(host));
        Hammer(host);
        Assert.Contains("active True", host.Shown("greenFront"));
        Assert.Contains("active True", host.Shown("endPanel"));
    }

    [Fact]
    public void KeepOnLeadsToLevelOneAndTheFirstBattle()
    {
        var host = Guided();
        Cast(host);
        Hammer(host);
        host.Execute("click keepOn");
        // keepOn asks for a level, and choosing leven_1 records the tutorial as done before the
        // battle scene loads.
        Assert.Contains("text \"请选择关卡\"", host.Shown("InputBoxText"));
        host.Execute("click leven_1");
        Assert.Equal(1, PlayerPrefs.GetInt("novice"));
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TooFewOresStartTheTutorialForgingAgain()
    {
        var host = Guided();
        host.Execute("click promptPanel");
        // Only four ores are gathered, and the 28 s wait lets the gathering time run out.
        ForgingTests.Gather(host, 4);
        host.Wait(28);
        Assert.Contains("原材料至少需要五个", Prompt(host));
        host.Run("click promptPanel\nwait 0.1");
        // Restarting stays in scene 1 and returns to the forging canvas without the guide's
        // Canvas_1.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("active False", host.Shown("Canvas_1"));
        Assert.Contains("active True", host.Shown("forgingCanvas"));
    }

    [Fact]
    public void AMistimedMeltClickFailsAndStartsAgain()
    {
        var host = Guided();
        host.Execute("click promptPanel");
        ForgingTests.Gather(host, 7);
        // Clicking 0.2 s after the prompt, instead of the 1.3 s used in Cast, falls outside the
        // melt window.
        host.Run("wait 1\nclick promptPanel\nwait 0.2\nclick MeltPanel");
        Assert.Contains("锻造失败", Prompt(host));
        Assert.Contains("active False", host.Shown("melt"));
        host.Run("click promptPanel\nwait 0.1");
        Assert.Contains("active True", host.Shown("forgingCanvas"));
        // After a failure, the forging canvas comes back with its opening prompt, so the stages
        // can be run again.
        Assert.Contains("请在在规定时间内", Prompt(host));
    }
}
