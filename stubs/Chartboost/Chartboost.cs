// Stand-in for the Chartboost ad SDK for Unity (namespace ChartboostSDK: Chartboost, CBLocation, CBImpressionError), not rebuilt: no ad is ever cached, ready or shown, and a show call reports NoAdFound through the SDK's own failure event.
using System;

namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		NoAdFound,
		ImpressionAlreadyVisible,
	}

	/// <summary>A named ad location; its string form is its name.</summary>
	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

		private readonly string m_Name;

		private CBLocation(string name)
		{
			m_Name = name;
		}

		public static CBLocation locationFromName(string name)
		{
			return new CBLocation(name);
		}

		public override string ToString()
		{
			return m_Name;
		}
	}

	public static class Chartboost
	{
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

		/// <summary>Raised with true while an ad pauses the game; no ad is shown, so never.</summary>
		public static event Action<bool> onPause;

		/// <summary>No interstitial is shown: the failure event answers NoAdFound at once.</summary>
		public static void showInterstitial(CBLocation location)
		{
			Action<CBLocation, CBImpressionError> handler = didFailToLoadInterstitial;
			if (handler != null)
			{
				handler(location, CBImpressionError.NoAdFound);
			}
		}

		/// <summary>No video is fetched, so none ever becomes ready.</summary>
		public static void cacheRewardedVideo(CBLocation location)
		{
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return false;
		}

		/// <summary>No video is shown: the failure event answers NoAdFound at once.</summary>
		public static void showRewardedVideo(CBLocation location)
		{
			Action<CBLocation, CBImpressionError> handler = didFailToLoadRewardedVideo;
			if (handler != null)
			{
				handler(location, CBImpressionError.NoAdFound);
			}
		}

		public static bool hasMoreApps(CBLocation location)
		{
			return false;
		}

		/// <summary>Nothing is fetched.</summary>
		public static void cacheMoreApps(CBLocation location)
		{
		}

		public static bool isImpressionVisible()
		{
			return false;
		}

		public static bool isAnyViewVisible()
		{
			return false;
		}
	}
}
