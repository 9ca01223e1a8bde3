// Stands in for the telbetor cross-promotion plug-in: a plain stand-in, not rebuilt. Show raises
// OnPromotionShow, and the player closes it at once (OnPromotionClose). The square: a fetch reports ready, it shows at a screen point, it is removed.
using System;
using UnityEngine;

namespace telbetor.crosspromo
{
	public static class Promotion
	{
		public static event Action OnPromotionShow;
		public static event Action OnPromotionClose;

		public static bool squareReady, squareShowing;
		public static Vector2 squarePosition;

		public static void Show()
		{
			Debug.Log("Promotion shown");
			if (OnPromotionShow != null)
				OnPromotionShow();
			Debug.Log("Promotion closed");
			if (OnPromotionClose != null)
				OnPromotionClose();
		}

		// onReady gets the ready message once the square is fetched.
		public static void FetchSquare(Action<string> onReady)
		{
			squareReady = true;
			if (onReady != null)
				onReady("square ready");
		}

		public static void ShowSquare(float x, float y)
		{
			if (!squareReady)
				return;
			squareShowing = true;
			squarePosition = new Vector2(x, y);
			Debug.Log("Promotion square shown at " + x + ", " + y);
		}

		public static void RemoveSquare()
		{
			squareShowing = false;
			squareReady = false;
		}
	}
}
