/*
 * Shows an in-game fullscreen ad by activating its own object and keeps the caller's callback;
 * Close hides the ad and reports Finished once, then forgets the callback.
 */
using System;
using UnityEngine;

namespace UITemplate
{
	public class OfflineAdsFullscreen : MonoBehaviour
	{
		private Action<AdsResult> callback;

		public void ShowAd(Action<AdsResult> callback)
		{
			this.callback = callback;
			gameObject.SetActive(true);
		}

		// The close button's handler.
		public void Close()
		{
			gameObject.SetActive(false);
			if (callback != null)
			{
				callback(AdsResult.Finished);
				callback = null;
			}
		}
	}
}
