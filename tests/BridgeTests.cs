/*
 * Tests the Android ad and billing bridge against the SDK classes, running each test on a freshly
 * reset engine with console output captured. EngineTest sets a 1080 × 1920, 480 dpi phone before
 * each test. Frames drives the engine loop, which also delivers messages queued by
 * UnitySendMessage. Printed checks the SDK calls that AndroidJavaObject logs and empties the
 * buffer, so each check sees only output written since the previous one. Parallel runs are off
 * because the engine, the screen and the SDK classes keep static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A phone's engine, fresh for each test, with what the scripts and SDKs print captured.
public abstract class EngineTest
{
    protected readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        // xUnit builds a new instance for each test, so this reset runs before every test, and
        // SetOut comes after it so every line the test prints lands in output.
        Engine.Reset();
        Screen.width = 1080;
        Screen.height = 1920;
        Screen.dpi = 480;
        Console.SetOut(output);
    }

    protected static void Frames(float seconds, float step = 0.25f)
    {
        // Steps from 0 while below seconds, so Frames(1) runs four 0.25 s frames (0, 0.25, 0.5,
        // 0.75) and Frames(91, 1) runs 91 one-second frames.
        for (float time = 0; time < seconds; time += step)
            Engine.Frame(step);
    }

    protected bool Printed(string line)
    {
        bool found = output.ToString().Contains(line);
        output.GetStringBuilder().Clear();
        return found;
    }
}

public class BridgeTests : EngineTest
{
    [Fact]
    public void StartCreatesTheReceiversOnceAndNamesThemToTheSdks()
    {
        Adunion4Unity bridge = Adunion4Unity.Instance;

        // A second read of Instance must give the same object, and each receiver must be the
        // active GameObject whose name is then handed to the SDKs.
        Assert.Same(bridge, Adunion4Unity.Instance);
        Assert.Same(GameObject.Find("AdVedioCallBack"), AdVedioCallBack.Instance.gameObject);
        Assert.Same(GameObject.Find("PayCallback"), AdPayCallback.Instance.gameObject);
        string printed = output.ToString();
        Assert.Contains("FruLab.init(", printed);
        Assert.Contains("DriLab.onCreate(", printed);
        // The activity prints as its full type name, the default ToString of UnityPlayerActivity.
        Assert.Contains("FruLab.setHandleName(com.unity3d.player.UnityPlayerActivity, AdVedioCallBack)", printed);
        Assert.Contains("DriLab.setHandleName(PayCallback)", printed);
    }

    [Fact]
    public void BannerHeightFollowsTheShownBanner()
    {
        Adunion4Unity.Instance.ShowBanner("bottom");
        // FruLab reports 50 dp while its banner is shown: 50 * 480 / 160 = 150 px, and 0 after
        // closing.
        Assert.Equal(150, Adunion4Unity.Instance.GetBannerHeight());

        Adunion4Unity.Instance.CloseBanner();
        Assert.Equal(0, Adunion4Unity.Instance.GetBannerHeight());
    }

    [Fact]
    public void InterstitialsShowOnTimeUntilAdsFree()
    {
        Adunion4Unity.Instance.ShowFullScreenAd("12");
        Assert.True(Printed("FruLab.showFullAd(com.unity3d.player.UnityPlayerActivity, 12)"));

        // With timeScale 0, Engine.Frame leaves Time.time still, so a show that appears after 3 s
        // of frames means the 2 s delay runs on a clock that keeps going while paused.
        Time.timeScale = 0;
        Adunion4Unity.Instance.ShowFullScreenAd("7", 2);
        Frames(1);
        Assert.False(Printed("showFullAd"));
        Frames(2);
        Assert.True(Printed("showFullAd(com.unity3d.player.UnityPlayerActivity, 7)"));

        // Once the player is ads-free, the same interstitial request must print nothing.
        Adunion4Unity.Instance.SetAdFree();
        Adunion4Unity.Instance.ShowFullScreenAd("12");
        Assert.False(Printed("showFullAd"));
    }

    [Fact]
    public void WatchedVideoCallsBackOnce()
    {
        int calls = 0;
        Adunion4Unity.Instance.ShowVideoAd("rewardedVideo");
        // The callback is set after the request and still runs, because FruLab.showVideo's answer
        // of "1" waits in the message queue until the next frame.
        AdVedioCallBack.Instance.SetCallback(() => calls++);
        Engine.Frame(0.25f);
        Assert.Equal(1, calls);

        AdVedioCallBack.Instance.SetCallback(() => calls++);
        // Only "1" counts, and a callback runs once: the second "1" finds none set, so calls ends
        // at 2.
        AdVedioCallBack.Instance.handleResult("0");
        AdVedioCallBack.Instance.handleResult("");
        Assert.Equal(1, calls);
        AdVedioCallBack.Instance.handleResult("1");
        AdVedioCallBack.Instance.handleResult("1");
        Assert.Equal(2, calls);
    }

    [Fact]
    public void OnlyAPaidAnswerCallsBackAndFreesAds()
    {
        string paid = null;
        Adunion4Unity.Instance.Pay(3, "gems");
        AdPayCallback.Instance.SetCallback(payStr => paid = payStr);
        // DriLab answers "0,3,gems", status first and unpaid, which must leave paid null and
        // IS_ADS_FREE at 0.
        Frames(1);
        Assert.Null(paid);
        Assert.Equal(0, PlayerPrefs.GetInt("IS_ADS_FREE"));

        AdPayCallback.Instance.handleResult("0,3,gems");
        Assert.Null(paid);
        AdPayCallback.Instance.handleResult("1,3,gems");
        Assert.Equal("gems", paid);
        Assert.Equal(1, PlayerPrefs.GetInt("IS_ADS_FREE"));
    }

    [Fact]
    public void ExtrasAndVideoIconReachTheSdks()
    {
        Adunion4Unity bridge = Adunion4Unity.Instance;
        bridge.FbShare();
        Assert.True(Printed("FruLab.shareFb("));
        bridge.ExitGame();
        Assert.True(Printed("FruLab.showExitDialog(com.unity3d.player.UnityPlayerActivity, Are you sure exit game?)"));
        bridge.ShowToast("hi");
        Assert.True(Printed("FruLab.toast(hi)"));
        bridge.Toast("note");
        Assert.True(Printed("FruLab.showAlertDialog(note)"));
        bridge.CloseWindow();
        Assert.True(Printed("GameApi.removePage()"));

        bridge.ShowVideoIcon("icon", "left", 1, 2, 3, 4, true);
        Assert.True(Printed("FruLab.showVideoIcon(icon, left, 1, 2, 3, 4, True)"));
        // ShowVideoIcon must store the icon name, and HiddenVideoIcon must empty it.
        Assert.Equal("icon", bridge.curIconName);
        bridge.HiddenVideoIcon();
        Assert.True(Printed("FruLab.hiddenVideoIcon()"));
        Assert.Equal("", bridge.curIconName);
    }
}
