// Stands in for Kalagaan's VertExmotion (soft-body vertex motion): a plain stand-in, not rebuilt.
// Nothing is drawn; the game only switches the component on and off.
using UnityEngine;

namespace Kalagaan
{
	public class VertExmotion : MonoBehaviour
	{
	}
}
