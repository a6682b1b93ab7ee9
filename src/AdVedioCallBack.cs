/*
 * Runs a stored action once when a video-ad result parses to 1. The single persistent instance is
 * created by Adunion4Unity.Init.
 */
using System;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour
{
    static AdVedioCallBack mInstance;

    Action callback;

    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        // A non-numeric result makes int.Parse throw, and any number other than 1 leaves the
        // callback pending.
        if (!string.IsNullOrEmpty(result) && int.Parse(result) == 1)
        {
                Debug.Log("+++AdVedioCallBack");
            if (callback != null)
            {
                callback();
                callback = null;
            }
        }
    }

    public void SetCallback(Action action)
    {
        callback = action;
        // In debug mode the action runs immediately and is not cleared.
        if (Adunion4Unity.Instance.isDebug)
        {
            Debug.Log("+++ [Debug]VideoAd callback");
            callback();
        }
    }
}
