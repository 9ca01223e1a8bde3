// Stands in for Unity's Standard Assets image effects Blur and BlurOptimized: plain stand-ins, not
// rebuilt. Nothing is drawn; the components only hold the fields the game sets.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour
	{
		public int iterations;
		public float blurSpread;
	}

	public class BlurOptimized : MonoBehaviour
	{
		public int downsample;
		public float blurSize;
		public int blurIterations;
	}
}
