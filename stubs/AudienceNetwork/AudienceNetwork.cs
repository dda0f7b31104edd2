// Stand-in for Facebook's Audience Network SDK for Unity (namespace AudienceNetwork: InterstitialAd, RewardedVideoAd), not rebuilt: no ad is ever filled, so every load reports "No fill" through the ad's own failure callback, delivered on the next frame by the GameObject the ad was registered with.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeCallback();

	public delegate void FBInterstitialAdBridgeErrorCallback(string error);

	public delegate void FBRewardedVideoAdBridgeCallback();

	public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

	/// <summary>
	/// Runs the callbacks of the ads registered with its GameObject on the main thread, one frame
	/// after they were queued.
	/// </summary>
	public class AdHandler : MonoBehaviour
	{
		private readonly List<Action> m_Queued = new List<Action>();

		internal void Enqueue(Action callback)
		{
			m_Queued.Add(callback);
		}

		private void Update()
		{
			if (m_Queued.Count == 0)
			{
				return;
			}
			Action[] due = m_Queued.ToArray();
			m_Queued.Clear();
			foreach (Action callback in due)
			{
				callback();
			}
		}

		internal static AdHandler For(GameObject gameObject)
		{
			AdHandler handler = gameObject.GetComponent<AdHandler>();
			if (handler == null)
			{
				handler = gameObject.AddComponent<AdHandler>();
			}
			return handler;
		}
	}

	/// <summary>An ad of a placement that is never filled: a load reports "No fill" on the next frame.</summary>
	public abstract class UnfilledAd : IDisposable
	{
		private const string NoFillError = "No fill";

		private readonly string m_PlacementId;
		private AdHandler m_Handler;
		private bool m_Disposed;

		protected UnfilledAd(string placementId)
		{
			m_PlacementId = placementId;
		}

		protected abstract void reportFailure(string error);

		/// <summary>Callbacks are delivered through this GameObject.</summary>
		public void Register(GameObject gameObject)
		{
			m_Handler = AdHandler.For(gameObject);
		}

		/// <summary>No ad is filled: the ad's failure callback gets "No fill" on the next frame.</summary>
		public void LoadAd()
		{
			if (m_Handler == null)
			{
				return;
			}
			m_Handler.Enqueue(() =>
			{
				if (!m_Disposed)
				{
					reportFailure(NoFillError);
				}
			});
		}

		/// <summary>Nothing was loaded, so nothing is shown.</summary>
		public bool Show()
		{
			return false;
		}

		public void Dispose()
		{
			m_Disposed = true;
		}
	}

	public class InterstitialAd : UnfilledAd
	{
		public FBInterstitialAdBridgeCallback InterstitialAdDidLoad { get; set; }
		public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression { get; set; }
		public FBInterstitialAdBridgeCallback InterstitialAdDidClick { get; set; }
		public FBInterstitialAdBridgeCallback InterstitialAdWillClose { get; set; }
		public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError { get; set; }

		public InterstitialAd(string placementId) : base(placementId) { }

		protected override void reportFailure(string error)
		{
			if (InterstitialAdDidFailWithError != null)
			{
				InterstitialAdDidFailWithError(error);
			}
		}
	}

	public class RewardedVideoAd : UnfilledAd
	{
		public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidLoad { get; set; }
		public FBRewardedVideoAdBridgeCallback RewardedVideoAdWillLogImpression { get; set; }
		public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClick { get; set; }
		public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClose { get; set; }
		public FBRewardedVideoAdBridgeCallback RewardedVideoAdComplete { get; set; }
		public FBRewardedVideoAdBridgeErrorCallback RewardedVideoAdDidFailWithError { get; set; }

		public RewardedVideoAd(string placementId) : base(placementId) { }

		protected override void reportFailure(string error)
		{
			if (RewardedVideoAdDidFailWithError != null)
			{
				RewardedVideoAdDidFailWithError(error);
			}
		}
	}
}
