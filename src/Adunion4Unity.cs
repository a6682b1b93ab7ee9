/*
 * Bridges the game to native Android ad, payment and page classes through static JNI calls,
 * passing the current Unity activity where the native method takes one. The first read of Instance
 * builds a persistent object, loads the Java classes and the activity, initialises the ad and pay
 * classes, and creates the two callback objects. Later calls forward banner, interstitial, video,
 * share, payment and dialog requests. The PlayerPrefs key IS_ADS_FREE, set here or by a successful
 * payment, suppresses full-screen ads.
 */
using System.Collections;
using UnityEngine;

public class Adunion4Unity : MonoBehaviour
{
    private static Adunion4Unity mInstance;

    AndroidJavaClass mAndroidAdClass;

    AndroidJavaClass mAndroidPayClass;

    AndroidJavaObject mActivity;

    AndroidJavaObject mWindow;

    readonly string AndroidAdClassName = "doct.aunt.FruLab";

    readonly string AndroidGameApiClassName = "com.page.biz.GameApi";

    readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";

    readonly string AndroidPayClassName = "doct.aunt.DriLab";

    /// <summary>
    /// When true, Init skips every Java lookup, so the class handles stay null and the null-guarded
    /// calls do nothing; the callback classes then fire their actions immediately.
    /// </summary>
    internal bool isDebug = false;

    /// <summary>
    /// Holds the payStr of the last two-argument Pay call so AdPayCallback.SetCallback can return
    /// it in debug mode.
    /// </summary>
    internal string debugPayStr = "";

    /// <summary>
    /// CheckInVideoIconArea returns false straight away while this is false.
    /// </summary>
    bool isShowVideoIcon;

    public string curIconName = "";

    AndroidJavaClass mAndroidGameApiClass;

    public static Adunion4Unity Instance
    {
        get
        {
            // Creation is lazy and happens once, and Init runs before the first caller gets the
            // instance, so both callback singletons already exist by then.
            if (mInstance == null)
            {
                GameObject go = new GameObject("Adunion4Unity");
                GameObject.DontDestroyOnLoad(go);
                mInstance = go.AddComponent<Adunion4Unity>();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    void Init()
    {
        if (!isDebug)
        {
            if (mAndroidGameApiClass == null)
                mAndroidGameApiClass = new AndroidJavaClass(AndroidGameApiClassName);
            if (mAndroidAdClass == null)
                mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
            if (mAndroidPayClass == null)
                mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
            if (mActivity == null)
            {
                // The using block disposes the UnityPlayer class handle once currentActivity has
                // been read; the activity object itself is kept.
                using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
                {
                    mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
            }
            // Every forwarding method is reached through Instance, so init and onCreate have run
            // before any of them.
            if (mAndroidAdClass != null && mActivity != null)
                mAndroidAdClass.CallStatic("init", mActivity);
            if (mAndroidPayClass != null && mActivity != null)
                mAndroidPayClass.CallStatic("onCreate",mActivity);
            if (mWindow == null && mActivity != null)
                mWindow = mActivity.Call<AndroidJavaObject>("getWindow");
        }
        // The names given to the native setHandleName calls are these objects' names, so renaming
        // an object changes what the native side is told.
        GameObject adobj = new GameObject();
        adobj.name = "AdVedioCallBack";
        SetHandleName(adobj.name);
        adobj.AddComponent<AdVedioCallBack>();

        GameObject payobj = new GameObject();
        payobj.name = "PayCallback";
        if (mAndroidPayClass != null)
            mAndroidPayClass.CallStatic("setHandleName", payobj.name);
        payobj.AddComponent<AdPayCallback>();
    }

    void SetHandleName(string name)
    {
        if (!isDebug)
            mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    public void ShowBanner(string position)
    {
        Debug.Log("+++ ShowBanner: " + position);
        if (mAndroidAdClass != null)
            mAndroidAdClass.CallStatic("showAd", mActivity, position);
    }

    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner");
        if (mAndroidAdClass != null)
        mAndroidAdClass.CallStatic("closeBannerAd", mActivity);
    }

    public void FbShare()
    {
        Debug.Log("+++ Share To Fb");
        if (!isDebug)
            mAndroidAdClass.CallStatic("shareFb", mActivity);
    }

    /// <summary>
    /// Writes the same flag a successful payment writes; ShowFullScreenAd checks it, while banners
    /// and video ads do not.
    /// </summary>
    public void SetAdFree()
    {
        Debug.Log("+++ Ads is free now");
        PlayerPrefs.SetInt("IS_ADS_FREE", 1);
    }

    /// <summary>
    /// Waits in real time via WaitForUnscaledTime, so the ad still appears while Time.timeScale is
    /// zero.
    /// </summary>
    public void ShowFullScreenAd(string position, float delay)
    {
        StartCoroutine(IShowFullScreenAd(position,delay));
    }

    public void ShowFullScreenAd(string position)
    {
        // The default of 0 means an unset flag still shows ads; only the value 1 suppresses them.
        if(PlayerPrefs.GetInt("IS_ADS_FREE", 0) != 1) 
        {
            Debug.Log("+++ ShowFullScreenAd: " + position);
            if (mAndroidAdClass != null)
                mAndroidAdClass.CallStatic("showFullAd", mActivity, position);
        }
    }

    IEnumerator IShowFullScreenAd(string position, float delay)
    {
        yield return StartCoroutine(new WaitForUnscaledTime(delay));
        ShowFullScreenAd(position);
    }

    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        if (mAndroidAdClass != null)
            mAndroidAdClass.CallStatic("showVideo", mActivity, type);
    }

    public bool IsVideoReadyPlay() { 
        return true; 
    } 

    public void ExitGame()
    {
        Debug.Log("+++ ExitGame: ");
        if (mAndroidAdClass != null)
            mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");
    }

    public void Pay(int payid)
    {
        Debug.Log("+++ pay id: "+payid);
        if (mAndroidPayClass != null)
            mAndroidPayClass.CallStatic("doCharge", payid);
    }

    public void Pay(int payid, string payStr)
    {
        Debug.Log("+++ pay id: " + payid + "   payStr: " + payStr);
        debugPayStr = payStr;
        if (mAndroidPayClass != null)
            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
    }

    public void ShowToast(string s)
    {
        Debug.Log("+++Show Tosat：" + s);
        if (mAndroidPayClass != null)
            mAndroidAdClass.CallStatic("toast",s);
    }

    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        if (mAndroidPayClass != null)
            mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }

    public void ShowVideoIcon(string imgName,string position,int x,int y,int w,int h, bool animation)
    {
        isShowVideoIcon = true;
        curIconName = imgName;
        if (mAndroidAdClass != null)
            mAndroidAdClass.CallStatic("showVideoIcon",imgName,position,x,y,w,h,animation);
    }

    public void HiddenVideoIcon()
    {
        isShowVideoIcon = false;
        curIconName = "";
        if (mAndroidAdClass != null)
            mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public bool CheckInVideoIconArea()
    {
        if (!isShowVideoIcon)
            return false;
        if (Input.touchCount > 0)
        {
            var phase = Input.GetTouch(0).phase;
        }
        return false;
    }
    public void CloseWindow()
    {
        Debug.Log("+++ CloseWindow");
        if (mAndroidGameApiClass != null)
            mAndroidGameApiClass.CallStatic("removePage");
    }

    /// <summary>
    /// Returns 0 when the native ad class was not loaded, as in debug mode.
    /// </summary>
    public float GetBannerHeight()
    {
        if (mAndroidAdClass != null)
        {
            return mAndroidAdClass.CallStatic<float>("getBannerHeight");
        } 
        else
        {
            return 0f;
        }
    }
}
