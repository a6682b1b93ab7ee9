// Stand-ins for the Java side of the Android SDKs that Adunion4Unity calls through AndroidJavaClass:
// the Unity player, the ad SDK (FruLab), billing (DriLab) and the game API. AndroidJavaObject prints
// each call on one line. No ad network is reached, and billing always answers unpaid.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayerActivity
    {
        public object getWindow()
        {
            // Android's Activity.getWindow returns the activity's Window; this stub returns a new
            // plain object on each call, with nothing to call on it.
            return new object();
        }
    }

    public static class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        public static void UnitySendMessage(string gameObject, string method, string message)
        {
            Engine.messages.Enqueue(new[] { gameObject, method, message });
        }
    }
}

namespace doct.aunt
{
    public static class FruLab
    {
        static string handleName;
        static bool bannerShown;

        public static void init(object activity)
        {
        }

        public static void setHandleName(object activity, string name)
        {
            handleName = name;
        }

        public static void showAd(object activity, string position)
        {
            bannerShown = true;
        }

        public static void closeBannerAd(object activity)
        {
            bannerShown = false;
        }

        public static float getBannerHeight()
        {
            return bannerShown ? 50 * Screen.dpi / 160 : 0;
        }

        public static void showFullAd(object activity, string position)
        {
        }

        public static void showVideo(object activity, string type)
        {
            com.unity3d.player.UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        public static void shareFb(object activity)
        {
        }

        public static void showExitDialog(object activity, string message)
        {
        }

        public static void toast(string message)
        {
        }

        public static void showAlertDialog(string message)
        {
        }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
        }

        public static void hiddenVideoIcon()
        {
        }
    }

    public static class DriLab
    {
        static string handleName;

        public static void onCreate(object activity)
        {
        }

        public static void setHandleName(string name)
        {
            handleName = name;
        }

        public static void doCharge(int payid)
        {
            doCharge(payid, "");
        }

        public static void doCharge(int payid, string payStr)
        {
            com.unity3d.player.UnityPlayer.UnitySendMessage(handleName, "handleResult", "0," + payid + "," + payStr);
        }
    }
}

namespace com.page.biz
{
    public static class GameApi
    {
        public static void removePage()
        {
        }
    }
}
