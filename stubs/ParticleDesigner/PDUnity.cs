// Stand-in for Particle Designer's Unity player SeventyOneSquared.PDUnity (plug-in not shipped): an emitter that only
// keeps whether it was asked to play; no particles are simulated or drawn.
using UnityEngine;

namespace SeventyOneSquared
{
	public class PDUnity : MonoBehaviour
	{
		bool playing;

		public bool IsPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
