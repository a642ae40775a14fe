/*
 * Drives the battle scene through a game host. Each test starts it with preset preferences,
 * advances simulated time or runs host commands such as clicks, then checks the text, activity and
 * sprites the host reports for named objects, along with logged sounds and saved preferences.
 * Tests that must not stop at the tutorial pauses pass HintsSeen. Those that need a sure win or
 * loss first raise an attack or health value on Strat.Instance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Scene 4, the battle.</summary>
public class BattleTests
{
    /// <summary>
    /// These are the two tutorial flags marked as already seen, so neither the monster-click pause
    /// nor the fireball pause stops the clock; the tests that leave one of them unset show each
    /// pause.
    /// </summary>
    static readonly (string, int)[] HintsSeen = { ("circle", 1), ("circle_1", 1) };

    /// <summary>
    /// The spawned monster is looked up by its clone name, so world 3 finds Mouster_3(Clone); the
    /// default is world 1.
    /// </summary>
    static GameObject Monster(int world = 1) { return GameObject.Find("Mouster_" + world + "(Clone)"); }

    [Fact]
    public void TheWorldsMonsterAndBackgroundAppearWithFullBarsAndAClock()
    {
        // The backgroundImage preference picks the world: 3 gives the third monster, placed at (0,
        // 2, 0), and the background_3 sprite.
        var host = Play.Scene(4, ("backgroundImage", 3));
        Assert.Equal(new Vector3(0, 2, 0), Monster(3).transform.position);
        Assert.Contains("sprite background_3", host.Shown("backgroundImage"));
        host.Wait(0.1f);
        Assert.Contains("text \"300/300\"", host.Shown("monsterHPText"));
        Assert.Contains("text \"50/50\"", host.Shown("playerHPText"));
        Assert.Contains("text \"time:30s\"", host.Shown("timeText"));
    }

    [Fact]
    public void TheFirstBattleWaitsForAClickOnTheMonsterOnce()
    {
        var host = Play.Scene(4);
        // Without the circle flag the battle pauses itself. After two seconds timeScale is 0, and
        // because the stub's deltaTime is frame time times timeScale, the clock still reads 30s.
        host.Wait(2);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("active True", host.Shown("textpanel"));
        Assert.Contains("text \"time:30s\"", host.Shown("timeText"));
        host.Execute("click Mouster_1(Clone)");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("active False", host.Shown("circle"));
        Assert.Contains("active False", host.Shown("textpanel"));

        // A fresh host on the same preferences file starts the battle again. The flag saved by the
        // click keeps timeScale at 1, so the pause comes only once.
        host = new GameHost(host.PrefsFile);
        host.Start(4);
        host.Wait(0.5f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HitsTakeTheAttackAndBuildACombo()
    {
        var host = Play.Host();
        // Preferences set before Start are seen by the scene. An attack of 20 means ten hits take
        // 200 of the 300 health, leaving 100/300 and a combo of 10.
        PlayerPrefs.SetInt("circle", 1);
        PlayerPrefs.SetFloat("playerAttackKnife", 20);
        host.Start(4);
        host.Wait(0.1f);
        for (int i = 0; i < 10; i++) host.Execute("click Mouster_1(Clone)");
        Assert.Contains("text \"100/300\"", host.Shown("monsterHPText"));
        Assert.Contains("text \"HIT+10!\"", host.Shown("hitText"));
        Assert.Contains("active True", host.Shown("hitImage"));
        Assert.True(host.Logged("sound: Att"));
        Assert.NotNull(GameObject.Find("hit(Clone)"));
    }

    [Fact]
    public void AClickThatMissesResetsTheCombo()
    {
        var host = Play.Scene(4, HintsSeen);
        // Two hits build a combo of 2, and a click on the Canvas instead of the monster sets it
        // back to 0.
        host.Run("wait 0.1\nclick Mouster_1(Clone)\nclick Mouster_1(Clone)\nclick Canvas");
        Assert.Contains("text \"HIT+0!\"", host.Shown("hitText"));
    }

    [Fact]
    public void TheMonsterBobsBetweenOneAndTwoAndWrapsAtThree()
    {
        var host = Play.Scene(4, HintsSeen);
        host.Wait(0.1f);
        // 600 frames of 1/60 s cover ten seconds. The ranges allow 0.02 of margin around y 1 to 2
        // and 0.01 around x -3 to 3.
        for (int frame = 0; frame < 600; frame++)
        {
            host.Wait(Time.FrameSeconds);
            var p = Monster().transform.position;
            Assert.InRange(p.y, 0.98f, 2.02f);
            Assert.InRange(p.x, -3.01f, 3.01f);
        }
    }

    [Fact]
    public void FireballsHintOnceAndCanBeCutDownOrHurtThePlayer()
    {
        var host = Play.Scene(4, ("circle", 1));
        // With only circle set, the fireball pause comes within five seconds of play and saves
        // circle_1 as 1.
        Assert.True(host.Until(() => Time.timeScale == 0, 5));
        Assert.Contains("抵消的点击试试把", host.Shown("textpaneltext"));
        Assert.Equal(1, PlayerPrefs.GetInt("circle_1"));
        // Clicking the fireball resumes play and spawns a slash effect, which is expected to be
        // gone within five seconds.
        host.Execute("click bullets(Clone)");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("daoGuang(Clone)"));
        Assert.True(host.Until(() => GameObject.Find("daoGuang(Clone)") == null, 5));

        // A fireball that reaches the player plays the Hit sound and costs 5 of 50 health.
        // playerHit then shows a colour with green and blue 0 and alpha 0.24.
        Assert.True(host.Until(() => host.Logged("sound: Hit"), 10));
        Assert.Contains("text \"45/50\"", host.Shown("playerHPText"));
        Assert.Contains(", 0, 0, 0.24", host.Shown("playerHit"));
    }

    [Fact]
    public void AWinAtTheNewestLevelPaysAndUnlocksTheNext()
    {
        // leven and levenMix both at 3 make this the newest level, and gold starts at 10.
        var host = Play.Scene(4, HintsSeen.Append(("leven", 3)).Append(("levenMix", 3)).Append(("gold", 10)).ToArray());
        Strat.Instance.playerAttackKnife = 1000;
        host.Run("wait 0.1\nclick Mouster_1(Clone)\nwait 0.1");
        Assert.True(host.Logged("sound: Win"));
        Assert.Contains("active True", host.Shown("victoryPanel"));
        // The win pays 3 gold, so 10 becomes 13.
        Assert.Contains("text \"金币+3\"", host.Shown("victoryText"));
        Assert.Equal(13, PlayerPrefs.GetInt("gold"));
        // The next-level button raises both counters from 3 to 4 and reloads scene 4, whose
        // monster then has 760 health.
        host.Run("click victorNextLevelBut\nwait 0.1");
        Assert.Equal(4, PlayerPrefs.GetInt("levenMix"));
        Assert.Equal(4, PlayerPrefs.GetInt("leven"));
        Assert.Equal(760, Strat.Instance.mousterHP);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("text \"760/760\"", host.Shown("monsterHPText"));
    }

    [Fact]
    public void WinningAnOlderLevelUnlocksNothing()
    {
        // levenMix 5 is above leven 2, so this is an older level and the win leaves levenMix at 5.
        // The back button then opens scene 2 with the forging panel closed.
        var host = Play.Scene(4, HintsSeen.Append(("leven", 2)).Append(("levenMix", 5)).ToArray());
        Strat.Instance.playerAttackKnife = 1000;
        host.Run("wait 0.1\nclick Mouster_1(Clone)\nwait 0.1\nclick victorNextBackBut\nwait 0.1");
        Assert.Equal(5, PlayerPrefs.GetInt("levenMix"));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("active False", host.Shown("ForgingPanel"));
    }

    [Fact]
    public void ALossAtTheClockCostsGoldButNotBelowZero()
    {
        // With gold 3 and a huge player health, only the 30 s clock can end the fight. Waiting 31
        // s passes it, and the loss takes gold down to 0 rather than below.
        var host = Play.Scene(4, HintsSeen.Append(("leven", 5)).Append(("levenMix", 5)).Append(("gold", 3)).ToArray());
        Strat.Instance.playerHPKnife = 100000;
        host.Wait(31);
        Assert.True(host.Logged("sound: Lose"));
        Assert.Contains("active True", host.Shown("defeatPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        // The unlock button after a loss leaves levenMix at 5 and shows the forging panel.
        host.Run("click defeatUnlockBut\nwait 0.1");
        Assert.Equal(5, PlayerPrefs.GetInt("levenMix"));
        Assert.Contains("active True", host.Shown("ForgingPanel"));
    }

    [Fact]
    public void TheMonsterAnswersHoverAndClick()
    {
        var host = Play.Scene(4, HintsSeen);
        // The monster's handlers print 111 on hover and 2222 on click, and the stub's Debug.Log
        // adds the log: prefix to both.
        host.Run("wait 0.1\nhover Mouster_1(Clone)\nclick Mouster_1(Clone)");
        Assert.Contains("log: 111", host.Log);
        Assert.Contains("log: 2222", host.Log);
    }
}
