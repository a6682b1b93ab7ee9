// The start: plays the engine's part for a phone, with the scene that a Unity scene file would hold.
using Game.Managers;
using UITemplate;
using UnityEngine;

public static class Program
{
    public static AdsManager BuildScene()
    {
        // SoundManager's Awake sets its static instance right away, since this engine wakes a
        // component added to an active object inside AddComponent.
        new GameObject("SoundManager").AddComponent<SoundManager>();
        new GameObject("AdsController").AddComponent<AdsController>();
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        // Adding a RectTransform swaps out the object's plain Transform and keeps its parent, so
        // the panel stays under the canvas.
        RectTransform mainPanel = Child("MainPanel", canvas).AddComponent<RectTransform>();
        RectTransform bannerPanel = Child("BannerPanel", canvas).AddComponent<RectTransform>();
        GameObject fullscreen = Child("OfflineAdsFullscreen", mainPanel.gameObject);
        // Made inactive before its component is added, so the fullscreen ad stays hidden and
        // unawakened until ShowAd activates it.
        fullscreen.SetActive(false);
        fullscreen.AddComponent<OfflineAdsFullscreen>();
        GameObject banner = Child("OfflineAdsBanner", bannerPanel.gameObject);
        OfflineAdsBanner offlineAdsBanner = banner.AddComponent<OfflineAdsBanner>();
        offlineAdsBanner.Landscape = Child("Landscape", banner);
        offlineAdsBanner.Portrait = Child("Portrait", banner);

        GameObject manager = new GameObject("AdsManager");
        // The manager stays inactive while its fields are set: Awake then runs only at
        // SetActive(true), with both panels assigned, instead of inside AddComponent.
        manager.SetActive(false);
        AdsManager adsManager = manager.AddComponent<AdsManager>();
        adsManager.BannerPanel = bannerPanel;
        adsManager.MainPanel = mainPanel;
        adsManager.ActiveOnAwake = true;
        manager.SetActive(true);
        return adsManager;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void Main()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        Screen.dpi = 480;
        // The banner is shown before the scene is built, so FruLab.getBannerHeight already reports
        // 50 * 480 / 160 = 150 px when the manager first asks.
        Adunion4Unity.Instance.ShowBanner("bottom");
        AdsManager adsManager = BuildScene();
        // Fifty frames of 0.02 s make one second of game time.
        for (int frame = 0; frame < 50; frame++)
            Engine.Frame(0.02f);
        Debug.Log("BannerPanel height: " + adsManager.BannerPanel.sizeDelta.y);
        Debug.Log("MainPanel height: " + adsManager.MainPanel.sizeDelta.y);
    }
}
