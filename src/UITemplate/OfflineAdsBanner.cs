/*
 * Switches between two child objects by orientation: only LandscapeLeft shows Landscape, and
 * Portrait, Unknown or any other value shows Portrait.
 */
using UnityEngine;

namespace UITemplate
{
	public class OfflineAdsBanner : MonoBehaviour
	{
		public GameObject Landscape;
		public GameObject Portrait;

		public void SetOrientation(ScreenOrientation orientation)
		{
			Landscape.SetActive(orientation == ScreenOrientation.LandscapeLeft);
			Portrait.SetActive(orientation != ScreenOrientation.LandscapeLeft);
		}
	}
}
