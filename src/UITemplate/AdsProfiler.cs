using UnityEngine;

namespace UITemplate
{
	public static class AdsProfiler
	{
		// Ads show until a purchase or SetAdFree marks the player ads-free.
		public static bool AdsEnabled
		{
			get { return PlayerPrefs.GetInt("IS_ADS_FREE") == 0; }
		}
	}
}
