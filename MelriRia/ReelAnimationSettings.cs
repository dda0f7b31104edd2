using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// How the reels move when they stop: the bounce down and back up (lengths in symbol heights,
	/// durations in seconds), motion blur while spinning, an optional shake, and oversized symbols
	/// that pop forward in the result.
	/// </summary>
	[Serializable]
	public class ReelAnimationSettings
	{
		public bool motionBlur;
		public bool resetReelPositionOnSpinEnd;
		public float tweenDownSymbolLength = 0.2f;
		public float tweenUpSymbolLength = 0.2f;
		public float reelStopTweenPositionDownDuration = 0.1f;
		public float reelStopTweenPositionUpDuration = 0.1f;
		public ShakeReelsOnStopConfiguration shakeReelsConfiguration = new ShakeReelsOnStopConfiguration();
		public OverSizedSymbolsConfiguration overSizedSymbolsConfig = new OverSizedSymbolsConfiguration();
	}

	/// <summary>
	/// Symbols drawn larger than their cell: in the result they are moved overSizedSymbolsPopDistance
	/// towards the camera so that they cover their neighbours.
	/// </summary>
	[Serializable]
	public class OverSizedSymbolsConfiguration
	{
		public bool overSizedSymbolsPopInResult;
		public List<OddsData.SYMBOLS> overSizedSymbolsIdentifiers = new List<OddsData.SYMBOLS>();
		public float overSizedSymbolsPopDistance = 1f;
	}
}
