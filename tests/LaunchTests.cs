/*
 * Covers scenes 0 and 5 to 8 through the game host. The launch tests serve a JSON switch from a
 * local Answer server, or point at a closed port, and check which scene opens, what the web view
 * shows and which links go to the system. The remaining tests preset or type inputs and check
 * timed scene changes and web-view logs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Scenes 0, 5, 6, 7 and 8: the launch switch, loading, registration and the two web-view screens.</summary>
public class LaunchTests
{
    /// <summary>
    /// This path under the Answer server's address forms the launch URL given to the host.
    /// </summary>
    const string Path = "YOUR_PROJECT_ID.mock/tuLong";

    [Fact]
    public void SwitchOffOpensTheLoadingScene()
    {
        // is_Show 0 sends the launch on to the loading scene, 6.
        using var answer = new Answer(_ => "{\"is_Show\":0,\"is_Rotate\":0,\"url1\":\"\"}");
        var host = Play.Host(answer.Url + Path);
        host.Start(0);
        host.Wait(0.1f);
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SwitchOnShowsTheWebViewAndHandsAppLinksToTheSystem()
    {
        // The handler receives the server's URL and points url1 at a page on that same server.
        using var answer = new Answer(url => "{\"is_Show\":1,\"is_Rotate\":0,\"url1\":\"" + url + "page\"}");
        var host = Play.Host(answer.Url + Path);
        host.Start(0);
        host.Wait(0.2f);
        Assert.Contains("log: web view shown: " + answer.Url + "page (insets left 0, top 0, bottom 44, right 0)", host.Log);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        // A non-web scheme goes to Application.OpenURL, which the stub logs as open URL, while an
        // https link stays in the web view.
        host.Execute("navigate weixin://pay?order=1");
        Assert.True(host.Logged("open URL: weixin://pay"));
        host.Execute("navigate https://127.0.0.1:1/shop");
        Assert.False(host.Logged("open URL: https"));
        Assert.True(host.Logged("web view loads https://127.0.0.1:1/shop"));
    }

    [Fact]
    public void AFailedRequestIsLoggedAndTheLaunchSceneStays()
    {
        // Port 1 on the loopback address refuses the connection. The request fails as a network
        // error whose message the scene logs, and scene 0 stays open.
        var host = Play.Host("http://127.0.0.1:1/" + Path);
        host.Start(0);
        host.Wait(1);
        Assert.True(host.Logged("log: Connection refused"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory]
    [InlineData(0, 5)]
    [InlineData(1, 2)]
    [InlineData(2, 1)]
    public void LoadingOpensTheSceneThatNoviceNames(int novice, int scene)
    {
        // novice picks the next scene after about two seconds: still 6 at 1.9 s and changed by 2.1
        // s. A value of 0 gives scene 5, 1 gives 2 and 2 gives 1.
        var host = Play.Scene(6, ("novice", novice));
        host.Wait(1.9f);
        Assert.Contains("text \"LOADING...\"", host.Shown("loadingText"));
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        host.Wait(0.2f);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void AShortAccountShowsTheNoticeForAMoment()
    {
        var host = Play.Scene(5);
        // A short account shows the prompt, which is gone within 0.7 s, and novice stays 0.
        host.Run("type account short\ntype password 12345678\nclick registerBut");
        Assert.Contains("active True", host.Shown("prompt"));
        host.Wait(0.7f);
        Assert.Contains("active False", host.Shown("prompt"));
        Assert.Equal(0, PlayerPrefs.GetInt("novice"));
    }

    [Fact]
    public void AValidRegistrationOpensTheTutorialAfterThreeSeconds()
    {
        var host = Play.Scene(5);
        // Registration saves novice 2 at once but waits three seconds to move on: scene 5 is still
        // open at 2.9 s and scene 1 is open by 3.1 s.
        host.Run("type account player01\ntype password secret99\nclick registerBut\nwait 2.9");
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(2, PlayerPrefs.GetInt("novice"));
        host.Wait(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheCountdownSceneShowsItsWebViewAfterTenSeconds()
    {
        var host = Play.Scene(7);
        // The web view is still hidden at 9.9 s, and by 10.1 s it is shown from a file URL with
        // the counter at 0s.
        host.Wait(9.9f);
        Assert.False(host.Logged("web view shown"));
        host.Wait(0.2f);
        Assert.True(host.Logged("web view shown: file://"));
        Assert.Contains("text \"Show web view in 0s\"", host.Shown("countDownText"));
    }

    [Fact]
    public void TheLocalPageLoadsFromFileAndFromText()
    {
        var host = Play.Scene(8);
        host.Run("click loadFromFile\nclick loadFromText\nwait 0.1");
        Assert.True(host.Logged("web view loaded file://"));
        Assert.True(host.Logged("page.html"));
        Assert.True(host.Logged("web view loaded HTML text"));
    }
}
