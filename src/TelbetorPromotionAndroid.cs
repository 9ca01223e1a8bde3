using UnityEngine;
class TelbetorPromotionAndroid
{
	public static void Show()
	{
		#if UNITY_EDITOR
		#elif UNITY_ANDROID
		using (AndroidJavaClass helperClass = new AndroidJavaClass("com.telbetor.promotion.Unity3d.Unity3dHelper"))
		{
			helperClass.CallStatic("showPromotion");
		}
		#endif
	}
}
