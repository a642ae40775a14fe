/*
 * Plays the forging scene from the game host's side. The Gather helper collects ores by dragging
 * the hammer. Each test then times clicks and presses against the melt, pour and hammer stages,
 * ending either with the next sword unlocked or on a lose screen. Waits are in simulated seconds,
 * so each wait length is part of what is checked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Scene 3, forging: gather, melt, pour, hammer, unlock; and the ways to lose.</summary>
public class ForgingTests
{
    /// <summary>Waits for the last ore to land, then drags the hammer across the given number of ores.</summary>
    internal static void Gather(GameHost host, int ores)
    {
        // Waiting 33 s before the press lets every ore land. Each ore then takes a 0.2 s drag and
        // a 0.5 s pause, so seven ores add 4.9 s.
        host.Run("wait 33\npress player");
        for (int i = 0; i < ores; i++) host.Run("drag 150 0 0.2\nwait 0.5");
        host.Execute("release");
    }

    static bool Melting() { return GameObject.Find("MeltPanel") != null; }

    [Fact]
    public void AWholeForgingRunUnlocksTheNextSword()
    {
        // Forgingknife 2 makes this run forge knife 3, which carryOn saves as knife_3 = 1.
        var host = Play.Scene(3, ("Forgingknife", 2));
        host.Wait(0.1f);
        Assert.Contains("text \"60\"", host.Shown("Countdown"));
        Gather(host, 7);
        Assert.True(host.Until(Melting, 1.1f));
        Assert.Contains("active True", host.Shown("ore"));
        // The melt click comes 1.3 s after melting starts; a click at 0.5 s loses instead, as
        // AMistimedMeltClickLoses shows.
        host.Run("wait 1.3\nclick MeltPanel");
        Assert.Contains("active True", host.Shown("melt"));
        Assert.Contains("active False", host.Shown("ore"));

        // Holding the pour for 10.5 s tilts the bowl to 240 degrees and gives the blank both knife
        // materials.
        host.Run("wait 1.2\npress MeltPanel\nwait 10.5\nrelease\nwait 1");
        Assert.Contains("rotation (240, 0, 0)", host.Shown("bowl"));
        Assert.Contains("materials knifeMater_1a,knifeMater_1b", host.Shown("blankMesh"));

        host.Run("wait 1.1\npress player");
        // Eleven down-and-up strokes finish the hammering and turn the green side on.
        for (int i = 0; i < 11; i++) host.Run("drag 0 -60 0.1\ndrag 0 60 0.1");
        host.Execute("release");
        Assert.Contains("active True", host.Shown("greenSide"));
        Assert.Contains("active False", host.Shown("greyFront"));
        host.Wait(3.1f);
        Assert.Contains("active True", host.Shown("endPanel"));
        host.Execute("click carryOn");
        Assert.Equal(1, PlayerPrefs.GetInt("knife_3"));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void FewerThanFiveOresAtZeroLose()
    {
        var host = Play.Scene(3);
        Gather(host, 4);
        // Gather ends near 35.8 s into the scene, so 28 s more passes the 60 s countdown with only
        // four ores gathered.
        host.Wait(28);
        Assert.Contains("color (1, 0, 0, 1)", host.Shown("Countdown"));
        Assert.Contains("active True", host.Shown("Lose"));
        Assert.False(Melting());
        host.Run("click LoseBut\nwait 0.1");
        Assert.Contains("text \"60\"", host.Shown("Countdown"));
    }

    [Fact]
    public void AMistimedMeltClickLoses()
    {
        var host = Play.Scene(3);
        Gather(host, 7);
        Assert.True(host.Until(Melting, 1.1f));
        host.Run("wait 0.5\nclick MeltPanel");
        Assert.Contains("active True", host.Shown("Lose"));
        Assert.Contains("active False", host.Shown("melt"));
    }

    [Fact]
    public void LettingGoBeforeThePourIsFullEmptiesIt()
    {
        var host = Play.Scene(3);
        Gather(host, 5);
        Assert.True(host.Until(Melting, 30));
        host.Run("wait 1.3\nclick MeltPanel\nwait 1.2\npress MeltPanel\nwait 6\nrelease");
        // Six seconds of pouring is too short: on release the gauge drops to 0 and the bowl turns
        // back to level.
        Assert.Contains("fill 0 ", host.Shown("Firepower"));
        Assert.Contains("rotation (0, 0, 0)", host.Shown("bowl"));
    }
}
