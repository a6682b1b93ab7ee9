/*
 * Turns payment results that arrive as comma-separated text into a call of a one-shot callback
 * with the third field. It also sets the ads-free flag. The one instance persists across scenes.
 */
using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
    static AdPayCallback mInstance;
    Action<String> callback;

    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            String[] results = result.Split(',');
            // For "1,7,gold", results[0] is "1", so payid is "7" and "gold" reaches the callback;
            // any other first field is ignored.
            if (results[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : "+results[1]);
                Debug.Log("+++AdPayCallback payStr : "+results[2]);
                
                if (callback != null)
                {
                    callback(results[2]);
                    // Clearing the callback means only the first successful result fires it, and
                    // the flag is written only when a callback was pending.
                    callback = null;
                    PlayerPrefs.SetInt("IS_ADS_FREE", 1);
                }
            }
        }
    }

    public void SetCallback(Action<String> action)
    {
        callback = action;
        // In debug mode the action fires at once with the last payStr from Adunion4Unity.Pay and
        // stays set.
        if (Adunion4Unity.Instance.isDebug)
        {
            callback(Adunion4Unity.Instance.debugPayStr);
        }
    }
}
