using System;

namespace MelriRia
{
	/// <summary>
	/// One rate-us trigger: the kind of event and how many times it must happen before the rate-us
	/// prompt may be shown. GameConfig lists them and AppEnvironment hands them to UniRate.
	/// </summary>
	[Serializable]
	public class RateUsEvent
	{
		public eRateUsEvents rateUsEvent;
		public int numberOfEventsUntilPrompt;

		public RateUsEvent(eRateUsEvents rateUsEvent, int numberOfEventsUntilPrompt)
		{
			this.rateUsEvent = rateUsEvent;
			this.numberOfEventsUntilPrompt = numberOfEventsUntilPrompt;
		}
	}
}
