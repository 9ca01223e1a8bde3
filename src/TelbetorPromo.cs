/*
 * Static entry points for cross-promotion. RequestTelbetorPromo shows the Android promotion at
 * most once, guarded by a static counter. The square methods fetch, show at a given position and
 * remove a promo square, and the fetch passes GameManager's squareTelbetorReady as its callback.
 */
using UnityEngine;

public class TelbetorPromo
{
	private static int showCount = 0;
	public static void RequestTelbetorPromo()
	{
		// Ensure it is called only once
		if (showCount != 0 ) {
			return;
		}
		showCount++;


		TelbetorPromotionAndroid.Show ();
	}

	public static void FetchTelbetorSquare()
	{
		telbetor.crosspromo.Promotion.FetchSquare(GameManager.instance.squareTelbetorReady);
	}

	public static void ShowTelbetorSquare(float positionX, float positionY)
	{
		telbetor.crosspromo.Promotion.ShowSquare(positionX, positionY);
	}


	public static void RemoveTelbetorSquare()
	{
		telbetor.crosspromo.Promotion.RemoveSquare();
	}
}
