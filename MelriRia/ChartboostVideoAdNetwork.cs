/*
 * Handles rewarded video through Chartboost, always at the HomeScreen location. Awake subscribes
 * to Chartboost's static events and turns completion, dismissal, close and load failure into the
 * VideoAdNetwork callbacks. CacheVideo and ShowVideoAd both check the SDK for a cached video
 * first.
 */
using UnityEngine;
using ChartboostSDK;

namespace MelriRia
{
	public class ChartboostVideoAdNetwork : VideoAdNetwork
	{
		void Awake()
		{
			videoAdNetworkId = AdManager.VideoAdNetworkId.Chartboost;
			Chartboost.didCompleteRewardedVideo += (CBLocation cb, int reward) => {
				if (onVideoSeen != null) 
				{
					onVideoSeen(videoAdNetworkId);
				}
			};

			Chartboost.didDismissRewardedVideo += (CBLocation cb) => {
				OnDismissVideo();
			};

			// ImpressionAlreadyVisible is ignored entirely. NoAdFound is not forwarded but still
			// marks the load as failed. Any other error is forwarded and also marked.
			Chartboost.didFailToLoadRewardedVideo += (cbLocation, cbImpressionError) => {
				if(cbImpressionError == CBImpressionError.ImpressionAlreadyVisible)
				{
					return;
				}
				if(cbImpressionError != CBImpressionError.NoAdFound)
				{
					if(onFailedToLoadVideo != null)
					{
						onFailedToLoadVideo(videoAdNetworkId, cbImpressionError.ToString()); 
					}
				}
				m_DisplayStatus.videoAdLoadFailed = true;
			};

			Chartboost.didCloseRewardedVideo += (CBLocation cbLocation) => {
				if (onCloseVideo != null) 
				{
					onCloseVideo(videoAdNetworkId);
				}
			};

			Chartboost.didCacheRewardedVideo += (CBLocation cbLoactaion) => {
				onCacheVideo(cbLoactaion);
			};
		}

		void onCacheVideo (CBLocation loc)
		{
		}
		
		/// <summary>
		/// A new cache request is made only when the SDK reports no video at HomeScreen.
		/// </summary>
		public override void CacheVideo()
		{
			base.CacheVideo();
			
			if(!isVideoAdReady()){
				Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
			}
		}
		
		public override bool isVideoAdReady()
		{
			if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
			{
				return true;
			} 
			return false;
		}
		
		public override void ShowVideoAd()
		{
			base.ShowVideoAd ();
			if( Chartboost.hasRewardedVideo(CBLocation.HomeScreen) )
			{
				Chartboost.showRewardedVideo(CBLocation.HomeScreen);
			} else {
				LogManager.sharedManager.LogError("Video Ad requested when the video ad is not ready!");
			}
		}
		
		
	}
}
