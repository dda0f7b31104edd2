// Stand-in for MasterAudio's DarkTonic.MasterAudio.MasterAudio (plug-in not shipped): keeps which sound groups were
// asked to play until they are stopped; no audio is mixed.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio : MonoBehaviour
	{
		static readonly HashSet<string> playing = new HashSet<string>();

		public static bool PlaySoundAndForget(string sType)
		{
			playing.Add(sType);
			return true;
		}

		public static void StopAllOfSound(string sType)
		{
			playing.Remove(sType);
		}

		public static bool IsSoundGroupPlaying(string sType)
		{
			return playing.Contains(sType);
		}
	}
}
