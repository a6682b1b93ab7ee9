using UnityEngine;

namespace UITemplate
{
	public static class ScreenUtils
	{
		// Pixels per dp; an unknown density (0) counts as 160 dpi.
		public static float DpxRatio()
		{
			return Screen.dpi == 0 ? 1 : Screen.dpi / 160f;
		}

		// Screen pixels per canvas unit.
		public static float ScaleRatio()
		{
			Canvas canvas = Object.FindObjectOfType<Canvas>();
			return canvas == null ? 1 : canvas.scaleFactor;
		}
	}
}
