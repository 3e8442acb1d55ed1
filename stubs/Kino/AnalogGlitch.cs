// Stand-in for Kino's AnalogGlitch camera effect (holds its settings, draws nothing).
using UnityEngine;

namespace Kino
{
	public class AnalogGlitch : MonoBehaviour
	{
		public float scanLineJitter;
		public float horizontalShake;
		public float colorDrift;
	}
}
