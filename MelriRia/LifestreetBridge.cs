/*
 * Offers a static Track method taking a URL; its body is empty, so calls have no effect.
 */
using UnityEngine;

namespace MelriRia
{
	public class LifestreetBridge
	{
		public static void Track(string url) 
		{
		}
	}
}
