using System;
using UnityEngine;
using Game.Managers;
using Firebase.Analytics;
#if UNITY_ANDROID
using UnityEngine.Android;
#endif

namespace UITemplate
{
	public class AdsController : MonoBehaviour
	{
		public static AdsController Instance
		{
			get { return instance; }
		}

		private const float RewardFreq = 60;
		private const float StartupAdHold = 90;
		private const float UnPauseDelay = 1f;
		private const int FailsToBackup = 3;

		private const string DefaultUnityAdsIdAndroid = "";
		private const string DefaultUnityAdsIdIos = "";

		private static AdsController instance;

		[Header("Android")]
		public string adMobBannerAndroid;
		public string adMobFullscreenAndroid;
		public string adMobRewardedAndroid;
		public bool InitialyEnableBanner = true;
		[Space]
		public string UnityAdsIdAndroid;

		[Header("UnityAds")]
		public string UnityAdsAndroidRewardedZone = "rewardedVideo";

		[Space]
		[Header("iOS")]
		public string adMobBannerIOS;
		public string adMobFullscreenIOS;
		public string adMobRewardedIOS;
		[Space]
		public string UnityAdsIdIOS;
		public string UnityAdsIOSRewardedZone = "rewardedVideo";

		private string unityAdsRewardedZone;

		//AdMob
		private float lastRewardTime;
		private float lastFullscreenTime;
		private System.Action<AdsResult> rewardedCallback;
		private System.Action<AdsResult> fullscreenCallback;

		private int admobFullLoadFails = 2;
		private int admobRewardedLoadFails = 2;
		private int unityAdsLoadFails = 0;
		private bool admobFullIsOk = true;
		private bool admobRewardedIsOk = true;
		private bool admobBannerIsOk = true;
		private bool unityAdsInited;

		private bool onlineAdsAreBlocked;

		private OfflineAdsBanner offlineAdsBanner;
		private OfflineAdsFullscreen[] offlineFullAds;

		private float NextAssureTime;

		//Pause
		private bool gamePausedByAds;
		private float externalySetTimeScale;
		private float unPauseInTime;
		private bool soundWasMuted = false;
		private bool musicWasMuted = false;

		private string adMobBanner;
		private string adMobFullscreen;
		private string adMobRewarded;
		private bool areAdsEnabled;

		public bool IsFullscreenReady()
		{
			return AdsProfiler.AdsEnabled && Time.realtimeSinceStartup - lastFullscreenTime > RewardFreq;
		}

		public bool IsRewardReady()
		{
			return true;
		}

		public void ShowRewardAd(System.Action<AdsResult> callback)
		{
			Adunion4Unity.Instance.ShowVideoAd(UnityAdsAndroidRewardedZone);
			AdVedioCallBack.Instance.SetCallback(() => callback(AdsResult.Finished));
		}

		public void ShowFullscreenAd(System.Action<AdsResult> callback = null)
		{
			if (IsFullscreenReady())
			{
				DropFullscreenCountdown();
				ShowOfflineFullscreen(callback);
			}
			else if (callback != null)
			{
				callback(AdsResult.Failed);
			}
		}

		public void DropFullscreenCountdown()
		{
			lastFullscreenTime = Time.realtimeSinceStartup;
		}

		public void ToggleBanner(bool showBanner)
		{
		}

		public void ReloadBanner()
		{
			InitBanner();
		}

		private void Awake()
		{
			if (instance == null)
			{
				DontDestroyOnLoad(this);
				instance = this;
				lastFullscreenTime = Time.realtimeSinceStartup - RewardFreq + StartupAdHold;
				lastRewardTime = lastFullscreenTime;

				AdsManager.BannerEnabled = InitialyEnableBanner;
				areAdsEnabled = AdsProfiler.AdsEnabled;
				if (AdsManager.BannerEnabled)
				{
					AdsManager.BannerEnabled = AdsProfiler.AdsEnabled;
				}
				adMobBanner = adMobBannerAndroid;
				adMobFullscreen = adMobFullscreenAndroid;
				adMobRewarded = adMobRewardedAndroid;

				InitBanner();
				InitFullscreenAds();
				InitRewardedAds();

				NextAssureTime = Time.realtimeSinceStartup + 5f;
			}
			else
			{
				instance.offlineAdsBanner = null;
				instance.offlineFullAds = null;
				Destroy(gameObject);
				return;
			}
		}
		private void InitBanner()
		{
		}

		private static OfflineAdsBanner FindOfflineAdsBanner()
		{
			AdsManager adsManager = AdsManager.CurrentInstance ?? FindObjectOfType<AdsManager>();
			if (adsManager != null && adsManager.BannerPanel != null)
			{
				return adsManager.BannerPanel.GetComponentInChildren<OfflineAdsBanner>(true);
			}
			return null;
		}

		private void ShowOfflineFullscreen(System.Action<AdsResult> callback)
		{
			AdsManager adsManager = AdsManager.CurrentInstance ?? FindObjectOfType<AdsManager>();
			if (adsManager != null && adsManager.MainPanel != null)
			{
				OfflineAdsFullscreen[] variants = adsManager.MainPanel.GetComponentsInChildren<OfflineAdsFullscreen>(true);
				if (variants != null && variants.Length > 0)
				{
					int index = UnityEngine.Random.Range(0, variants.Length);
					variants[index].ShowAd(callback);
				}
			}
		}

		private void InitFullscreenAds()
		{
		}

		private void InitRewardedAds()
		{
		}

		private void OnAdsClosedResolver()
		{
			if (rewardedCallback != null)
			{
				rewardedCallback(AdsResult.Skipped);
				rewardedCallback = null;
			}

			Invoke("LoadRewardedAd", 3);
		}

		private void ReloadFullScreenAfterClose()
		{
		}



		private void LoadFullscreenAd()
		{
		}

		private void LoadRewardedAd()
		{
		}


		private void AdsLoadedAssurer()
		{
		}

		private void InitUnityAds()
		{
		}

		public void PauseByAds(bool pause)
		{
			if (pause)
			{
				unPauseInTime = 0;
				if (!gamePausedByAds)
				{
					gamePausedByAds = true;
					externalySetTimeScale = Time.timeScale;
					Time.timeScale = 0;
					musicWasMuted = Game.Managers.SoundManager.instance.MusicMuted;
					soundWasMuted = Game.Managers.SoundManager.instance.GameSoundMuted;
					Game.Managers.SoundManager.instance.MusicMuted = true;
					Game.Managers.SoundManager.instance.GameSoundMuted = true;
				}
			}
			else
			{
				if (gamePausedByAds)
				{
					unPauseInTime = UnPauseDelay;
				}
			}
		}

		private void Update()
		{
			PauseProceedUpdate();
			OfflineBannerProceedUpdate();

			if (Time.realtimeSinceStartup > NextAssureTime)
			{
				NextAssureTime = Time.realtimeSinceStartup + 10f;
				AdsLoadedAssurer();
			}
		}

		private void OfflineBannerProceedUpdate()
		{
			if (offlineAdsBanner == null)
			{
				if (AdsProfiler.AdsEnabled)
				{
					offlineAdsBanner = FindOfflineAdsBanner();
				}
			}

			if (offlineAdsBanner != null)
			{
				if (PlayerPrefs.GetInt("IS_ADS_FREE") == 0)
				{
					offlineAdsBanner.gameObject.SetActive(true);
				}
				else
				{
					offlineAdsBanner.gameObject.SetActive(false);
				}
			}
		}

		private void PauseProceedUpdate()
		{
			if (unPauseInTime > 0)
			{
				unPauseInTime -= Time.unscaledDeltaTime;
				if (unPauseInTime <= 0)
				{
					unPauseInTime = 0;
					gamePausedByAds = false;
					Time.timeScale = externalySetTimeScale;

					if (!musicWasMuted)
					{
						Game.Managers.SoundManager.instance.MusicMuted = false;
					}

					if (!soundWasMuted)
					{
						Game.Managers.SoundManager.instance.GameSoundMuted = false;
					}
				}
			}

			if (gamePausedByAds)
			{
				if (Time.timeScale > 0)
				{
					externalySetTimeScale = Time.timeScale;
					Time.timeScale = 0f;
				}
			}
		}
	}
}
