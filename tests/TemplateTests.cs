/*
 * Tests the ad template scripts in scenes built by Program.BuildScene on a freshly reset engine.
 * The tests cover banner sizing by screen, canvas scale and orientation; the static AdsManager
 * calls with and without a controller; fullscreen timing; rewarded video; pausing; the offline
 * banner; and two small camera and panel scripts. Time advances through frames, the Android
 * classes answer in place of the SDKs, and the assertions read panel sizes, active flags,
 * Time.timeScale and the sound flags.
 */
using System.Collections.Generic;
using Game.Managers;
using UITemplate;
using UnityEngine;
using Xunit;

public class TemplateTests : EngineTest
{
    static AdsManager Scene(int width, int height, float dpi)
    {
        // Resets again, so the earlier scene's objects are destroyed and the new screen values are
        // in place before the new scene's first Awake.
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        Screen.dpi = dpi;
        return Program.BuildScene();
    }

    [Fact]
    public void BannerSizeIsPickedByScreenHeightInDp()
    {
        AdsManager phone = Program.BuildScene();
        // At 480 dpi ScreenUtils.DpxRatio gives 3, so the expected 150 px banner is 50 dp on a 640
        // dp high screen, and the main panel shrinks by the same 150.
        Assert.Equal(150, phone.BannerPanel.sizeDelta.y);
        Assert.Equal(-150, phone.MainPanel.sizeDelta.y);
        // Screen heights in dp here are 2048 / 1 = 2048, 320 / 1 = 320, and 1920 at dpi 0, which
        // DpxRatio counts as ratio 1; the expected heights are 90, 33 and 90 dp.
        Assert.Equal(90, Scene(1536, 2048, 160).BannerPanel.sizeDelta.y);
        Assert.Equal(33, Scene(480, 320, 160).BannerPanel.sizeDelta.y);
        Assert.Equal(90, Scene(1080, 1920, 0).BannerPanel.sizeDelta.y);
    }

    [Fact]
    public void BannerFollowsCanvasScaleToggleAndTurn()
    {
        AdsManager manager = Program.BuildScene();
        Canvas canvas = Object.FindObjectOfType<Canvas>();
        canvas.scaleFactor = 2;
        manager.ToggleBanner(true);
        // With scaleFactor 2, two screen pixels make one canvas unit, so the 150 px banner becomes
        // 75.
        Assert.Equal(75, manager.BannerPanel.sizeDelta.y);
        canvas.scaleFactor = 1;

        Engine.Frame(0.25f);
        Screen.width = 1920;
        Screen.height = 1080;
        Engine.Frame(0.25f);
        // Turned to 1920 × 1080 at 480 dpi, the screen is 360 dp high, and the expected 99 px is
        // 33 dp times 3, the same 33 dp expected for the 320 dp screen.
        Assert.Equal(99, manager.BannerPanel.sizeDelta.y);
        Assert.Equal(-99, manager.MainPanel.sizeDelta.y);
        OfflineAdsBanner banner = manager.BannerPanel.GetComponentInChildren<OfflineAdsBanner>();
        Assert.True(banner.Landscape.activeSelf);
        Assert.False(banner.Portrait.activeSelf);

        manager.ToggleBanner(false);
        Assert.Equal(0, manager.BannerPanel.sizeDelta.y);
        // Once ads-free, turning the banner on must still leave the main panel at full size.
        Adunion4Unity.Instance.SetAdFree();
        manager.ToggleBanner(true);
        Assert.Equal(0, manager.MainPanel.sizeDelta.y);
    }

    [Fact]
    public void FacadeWithoutControllerDoesNothing()
    {
        Program.BuildScene();
        // Destroying the object marks the controller destroyed, so references to it now compare
        // equal to null under the Object == operator.
        Object.Destroy(AdsController.Instance.gameObject);
        bool called = false;

        Assert.False(AdsManager.IsFullscreenReady());
        Assert.False(AdsManager.IsRewardReady());
        AdsManager.ShowRewardAd(result => called = true);
        AdsManager.ShowFullscreenAd(result => called = true);
        AdsManager.ShowFullscreenAd();
        AdsManager.DropFullscreenCountdown();
        AdsManager.UpdateBanner();
        AdsManager.ReloadBanner();
        AdsManager.PauseByAds(true);
        Engine.Frame(0.25f);
        Assert.False(called);
        // No call may reach the destroyed controller: no callback runs, and time keeps its scale
        // of 1, which PauseByAds(true) otherwise sets to 0.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FullscreenWaitsForTheStartupHoldThenTheCountdown()
    {
        AdsManager manager = Program.BuildScene();
        OfflineAdsFullscreen ad = manager.MainPanel.GetComponentInChildren<OfflineAdsFullscreen>(true);
        Assert.False(AdsManager.IsFullscreenReady());
        // The first fullscreen ad becomes ready only after 91 one-second frames from scene start.
        Frames(91, 1);
        Assert.True(AdsManager.IsFullscreenReady());

        AdsResult? result = null;
        AdsManager.ShowFullscreenAd(shown => result = shown);
        Assert.True(ad.gameObject.activeSelf);
        ad.Close();
        Assert.Equal(AdsResult.Finished, result);
        Assert.False(ad.gameObject.activeSelf);

        Assert.False(AdsManager.IsFullscreenReady());
        AdsManager.ShowFullscreenAd(shown => result = shown);
        // Right after an ad is shown, a new request must fail at once and show nothing.
        Assert.Equal(AdsResult.Failed, result);
        Assert.False(ad.gameObject.activeSelf);

        // Another 61 one-second frames make an ad ready again; DropFullscreenCountdown must then
        // make it not ready.
        Frames(61, 1);
        Assert.True(AdsManager.IsFullscreenReady());
        AdsManager.DropFullscreenCountdown();
        Assert.False(AdsManager.IsFullscreenReady());
        Frames(61, 1);
        // ShowFullscreenAdLocal must both show the offline ad and print the SDK interstitial call
        // for position 12.
        manager.ShowFullscreenAdLocal();
        Assert.True(ad.gameObject.activeSelf);
        Assert.True(Printed("FruLab.showFullAd(com.unity3d.player.UnityPlayerActivity, 12)"));
    }

    [Fact]
    public void RewardedVideoHandsFinishedOnce()
    {
        Program.BuildScene();
        List<AdsResult> results = new List<AdsResult>();
        AdsManager.ShowRewardAd(results.Add);
        Frames(1);
        // FruLab.showVideo answers "1", delivered on the first of four frames, and exactly one
        // Finished must arrive.
        Assert.Equal(new[] { AdsResult.Finished }, results);
    }

    [Fact]
    public void PauseByAdsStopsTimeAndRestoresWhatWasBefore()
    {
        Program.BuildScene();
        SoundManager sound = SoundManager.instance;
        sound.MusicMuted = true;
        AdsManager.PauseByAds(true);
        Assert.Equal(0, Time.timeScale);
        Assert.True(sound.GameSoundMuted);

        AdsManager.PauseByAds(false);
        Time.timeScale = 0.5f;
        // timeScale is set to 0.5 after the unpause: three 0.25 s frames must still show 0, and
        // the fourth, 1 s after the unpause, must bring back 0.5.
        Frames(0.75f);
        Assert.Equal(0, Time.timeScale);
        Frames(0.25f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(sound.MusicMuted);
        Assert.False(sound.GameSoundMuted);

        AdsManager.PauseByAds(true);
        AdsManager.PauseByAds(false);
        Frames(0.5f);
        // A pause during a pending restore must win, so timeScale is still 0 a second later.
        AdsManager.PauseByAds(true);
        Frames(1);
        Assert.Equal(0, Time.timeScale);

        AdsController first = AdsController.Instance;
        // A second controller must remove itself at once: AddComponent's result compares equal to
        // null, and Instance keeps the first.
        Assert.True(new GameObject().AddComponent<AdsController>() == null);
        Assert.Same(first, AdsController.Instance);
    }

    [Fact]
    public void OfflineBannerShowsUntilAdsFree()
    {
        AdsManager manager = Program.BuildScene();
        GameObject banner = manager.BannerPanel.GetComponentInChildren<OfflineAdsBanner>().gameObject;
        banner.SetActive(false);
        Engine.Frame(0.25f);
        // Switched off by hand, the offline banner must be back on after one frame, and stay off
        // once the player is ads-free.
        Assert.True(banner.activeSelf);
        Adunion4Unity.Instance.SetAdFree();
        Engine.Frame(0.25f);
        Assert.False(banner.activeSelf);
    }

    [Fact]
    public void CameraPreviewSwaysEachFrame()
    {
        CameraPreviewMoving camera = new GameObject().AddComponent<CameraPreviewMoving>();
        camera.speedX = 2;
        camera.speedY = 3;
        Engine.Frame(0.5f);
        // Time.time is 0 after Reset, so one 0.5 s frame at scale 1 makes it 0.5, and the expected
        // position is sin(0.5) · speedX and cos(0.5) · speedY.
        Assert.Equal(Mathf.Sin(0.5f) * 2, camera.transform.position.x);
        Assert.Equal(Mathf.Cos(0.5f) * 3, camera.transform.position.y);
    }

    [Fact]
    public void InfoPanelMovesBetweenParents()
    {
        InfoPanelParentChange panel = new GameObject().AddComponent<InfoPanelParentChange>();
        panel.mainParent = new GameObject();
        Transform other = new GameObject().transform;
        // SetParent must put the panel under the given transform, and SetMainParent must move it
        // back under mainParent.
        panel.SetParent(other);
        Assert.Same(other, panel.transform.parent);
        panel.SetMainParent();
        Assert.Same(panel.mainParent.transform, panel.transform.parent);
    }
}
