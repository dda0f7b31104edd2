/*
 * Base for video ad networks. It holds the callbacks a subclass fires, the player, and a display
 * status that tells whether the current ad was shown, failed or is still pending. ShowVideoAd
 * marks a show as started, so OnDismissVideo sends onDismissRewardedVideo once per show.
 * CacheVideo clears the status back to pending.
 */
namespace MelriRia
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class VideoAdNetwork : MonoBehaviour
	{
		public Action<AdManager.VideoAdNetworkId> onVideoSeen;
		public Action onDismissRewardedVideo;
		public Action<AdManager.VideoAdNetworkId,string> onFailedToLoadVideo;
		public Action<AdManager.VideoAdNetworkId> onCloseVideo;
		protected AdManager.VideoAdNetworkId videoAdNetworkId;

		protected IPlayer player;
		protected string resourceRequestTag;

		private bool isVideoAdShown;

		protected VideoAdDisplayStatus m_DisplayStatus = new VideoAdDisplayStatus();
		protected Dictionary<string, VideoAdDisplayStatus> interstitialsStatusDictionary = new Dictionary<string, VideoAdDisplayStatus>();

		protected class VideoAdDisplayStatus
		{
			public bool videoAdDisplayed = false;
			public bool videoAdLoadFailed = false;

			public bool isBeingProcessed
			{
				get
				{
					// Pending means neither flag is set, as right after CacheVideo clears both.
					return !videoAdDisplayed && !videoAdLoadFailed;
				}
			}			
		}
		public AdManager.VideoAdNetworkId AdNetworkId
		{
			get{return videoAdNetworkId;}
		}
		//Provide methods for both AdNetworks and the InterstitialManager to check to see if the Interstitial is displayed or not
		public bool IsVideoAdDisplayed()
		{
			return m_DisplayStatus != null && m_DisplayStatus.videoAdDisplayed;
		}

		public bool IsVideoAdLoadFailed()
		{
			return m_DisplayStatus != null && m_DisplayStatus.videoAdLoadFailed;
		}
		public bool IsVideoAdBeingProcessed()
		{
			return m_DisplayStatus != null && m_DisplayStatus.isBeingProcessed;
		}

		public virtual void SetPlayer(IPlayer player)
		{
			this.player = player;
		}

		public virtual void ShowVideoAd()
		{
			isVideoAdShown = true;
		}

		protected void OnDismissVideo ()
		{
			// Because the flag is cleared after the first call, repeated dismiss calls after one
			// show invoke the callback only once.
			if(isVideoAdShown)
			{
				if(onDismissRewardedVideo != null)
				{
					onDismissRewardedVideo.Invoke();
				}
				isVideoAdShown = false;
			}
		}

		public virtual bool isVideoAdReady()
		{
			// Subclasses override this; the base always reports that no ad is ready.
			return false;
		}
		public virtual void CacheVideo()
		{
			if(m_DisplayStatus != null)
			{
				m_DisplayStatus.videoAdDisplayed = false;
				m_DisplayStatus.videoAdLoadFailed = false;
			}
		}
	}
}
