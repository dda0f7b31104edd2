/*
 * Receives AnalyticsManager's event and timing logs; each method here returns without doing
 * anything.
 */
namespace MelriRia
{
	using UnityEngine;
	
	public class GoogleAnalyticBridge
	{
		public void logEvent(string eventID)
		{

		}

		public void logEvent(string eventID, string label, int value)
		{

		}

		public void logTimingEvent(string action)
		{

		}
	}
}
