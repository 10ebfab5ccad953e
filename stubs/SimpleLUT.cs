// Stand-in for the SimpleLUT camera colour-grading effect (a renderer, not to be had here): it
// only holds the hue that NextHueFX eases.
using UnityEngine;

namespace DigitalRuby.SimpleLUT
{
	public class SimpleLUT : MonoBehaviour
	{
		public float Hue;
	}
}
