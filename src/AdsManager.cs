/*
 * Reserves screen height for a banner by growing BannerPanel and shrinking MainPanel by the same
 * amount, and forwards static ad calls to the shared AdsController, doing nothing (or reporting
 * not ready) when no controller exists. BannerEnabled is static state shared with AdsController,
 * and is only true while AdsProfiler.AdsEnabled is. Awake stores CurrentInstance, measures dpi,
 * then applies the banner state. FixedUpdate resizes the banner whenever the screen switches
 * between landscape and portrait.
 */
using UnityEngine;
using UITemplate;

public class AdsManager : MonoBehaviour
{
	public static bool BannerEnabled;
	public static AdsManager CurrentInstance;

	public RectTransform BannerPanel;
	public RectTransform MainPanel;

	public bool ActiveOnAwake;

	/// <summary>
	/// Screen dpi relative to 160; stays 1 when Screen.dpi reports 0, so pixel heights are then
	/// used as dp directly.
	/// </summary>
	private float dpxRatio = 1;
	private ScreenOrientation currentOrientation = ScreenOrientation.Unknown;

	static AdsManager()
	{
		BannerEnabled = true;
	}

	public void ToggleBanner(bool showBanner)
	{
		// Disabled ads override the request, so the banner space collapses to zero.
		BannerEnabled = AdsProfiler.AdsEnabled && showBanner;
		if (BannerEnabled)
		{
			UpdateBannerSize();
		}
		else
		{
			SetBannerSize(0);
		}

		UpdateBanner();
	}

	public void ShowFullscreenAdLocal()
	{
		Adunion4Unity.Instance.ShowFullScreenAd("12");

		AdsManager.ShowFullscreenAd((AdsResult result) =>
		{
		});
	}

	public static bool IsFullscreenReady()
	{
		if (UITemplate.AdsController.Instance == null)
		{
			return false;
		}
		return UITemplate.AdsController.Instance.IsFullscreenReady();
	}

	public static bool IsRewardReady()
	{
		if (UITemplate.AdsController.Instance == null)
		{
			return false;
		}
		return UITemplate.AdsController.Instance.IsRewardReady();
	}

	public static void ShowRewardAd(System.Action<AdsResult> callback)
	{
		if (UITemplate.AdsController.Instance == null)
		{
			return;
		}
		UITemplate.AdsController.Instance.ShowRewardAd(callback);
	}

	public static void ShowFullscreenAd(System.Action<AdsResult> callback)
	{
		if (UITemplate.AdsController.Instance == null)
		{
			return;
		}
		UITemplate.AdsController.Instance.ShowFullscreenAd(callback);
	}

	public static void ShowFullscreenAd()
	{
		if (UITemplate.AdsController.Instance == null)
		{
			return;
		}
		UITemplate.AdsController.Instance.ShowFullscreenAd(null);
	}

	public static void DropFullscreenCountdown()
	{
		if (UITemplate.AdsController.Instance == null)
		{
			return;
		}
		UITemplate.AdsController.Instance.DropFullscreenCountdown();
	}

	public static void UpdateBanner()
	{
		if (UITemplate.AdsController.Instance == null)
		{
			return;
		}
		UITemplate.AdsController.Instance.ToggleBanner(BannerEnabled);
	}

	public static void ReloadBanner()
	{
		if (UITemplate.AdsController.Instance == null)
		{
			return;
		}
		UITemplate.AdsController.Instance.ReloadBanner();
	}

	public static void PauseByAds(bool pause)
	{
		if (UITemplate.AdsController.Instance == null)
		{
			return;
		}
		UITemplate.AdsController.Instance.PauseByAds(pause);
	}


	void Awake()
	{
		CurrentInstance = this;
		if (Screen.dpi != 0)
			dpxRatio = Screen.dpi / 160f;

		BannerEnabled = AdsProfiler.AdsEnabled && ActiveOnAwake;
		ToggleBanner(BannerEnabled);
	}

	void FixedUpdate()
	{
		if (!BannerEnabled)
			return;

		// Starts from Unknown, so the first enabled FixedUpdate always resizes; a square screen
		// matches neither branch and keeps its state.
		if ((currentOrientation != ScreenOrientation.LandscapeLeft) && (Screen.width > Screen.height))
		{
			ChangeOrientation(ScreenOrientation.LandscapeLeft);
		}
		else if ((currentOrientation != ScreenOrientation.Portrait) && (Screen.width < Screen.height))
		{
			ChangeOrientation(ScreenOrientation.Portrait);
		}
	}

	void ChangeOrientation(ScreenOrientation orientation)
	{
		ReloadBanner();
		currentOrientation = orientation;
		UpdateBannerSize();
	}


	void UpdateBannerSize()
	{
		// Example: 1920 px at 480 dpi gives a ratio of 3, so 640 dp, which picks the 50 dp banner.
		// The thresholds are strict, so exactly 720 also gives 50.
		float dpx = Screen.height / dpxRatio;
		float bannerSizeDp;
		if (dpx > 720)
		{
			bannerSizeDp = 90;
		}
		else if (dpx > 400)
		{
			bannerSizeDp = 50;
		}
		else
		{
			bannerSizeDp = 33;
		}

		SetBannerSize(bannerSizeDp * ScreenUtils.DpxRatio() / ScreenUtils.ScaleRatio());
	}

	void SetBannerSize(float size)
	{
		// The negative delta takes from the main panel exactly what the banner gains; size 0
		// returns all space to it.
		MainPanel.sizeDelta = new Vector2(0, -size);
		BannerPanel.sizeDelta = new Vector2(0, size);

		OfflineAdsBanner banner = BannerPanel.GetComponentInChildren<OfflineAdsBanner>();
		if (banner != null)
		{
			banner.SetOrientation(currentOrientation);
		}
	}
}
