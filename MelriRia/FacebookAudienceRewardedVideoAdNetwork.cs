/*
 * Handles rewarded video through Facebook Audience Network. CacheVideo disposes any earlier ad,
 * creates a new one for the "RewardedVideoLobby" placement id and starts loading it. The load
 * callback sets didVideoLoad, which isVideoAdReady reports and which ShowVideoAd needs before it
 * shows the ad and clears the flag. Completion, close and failure are passed on through the
 * VideoAdNetwork callbacks.
 */
using UnityEngine;
using AudienceNetwork;

namespace MelriRia
{
	public class FacebookAudienceRewardedVideoAdNetwork : VideoAdNetwork 
	{
		private RewardedVideoAd facebookRewardedVideoAd;
		/// <summary>
		/// True from a successful load until the next show, so each loaded ad is shown at most
		/// once.
		/// </summary>
		private bool didVideoLoad = false;

		void Awake()
		{
			videoAdNetworkId = AdManager.VideoAdNetworkId.FBAudience;
		}
		
		public override void CacheVideo()
		{
			base.CacheVideo();

			// Handlers are cleared before Dispose, so the replaced ad no longer holds this
			// component's lambdas.
			if (facebookRewardedVideoAd != null) 
			{
				unregisterListeners(facebookRewardedVideoAd);
				facebookRewardedVideoAd.Dispose();
			}
				
			facebookRewardedVideoAd = new RewardedVideoAd(GameConfig.data.getFBAudiencePlacementID("RewardedVideoLobby"));
			facebookRewardedVideoAd.Register(gameObject);
			
			facebookRewardedVideoAd.RewardedVideoAdDidLoad = () => {
				didVideoLoad = true;
			};
			
			facebookRewardedVideoAd.RewardedVideoAdComplete = () => {
				if (onVideoSeen != null) 
				{
					onVideoSeen(videoAdNetworkId);
				}
			};
							
			facebookRewardedVideoAd.RewardedVideoAdDidClose = () => {
				if (onDismissRewardedVideo != null) 
				{
					onDismissRewardedVideo();
				}
			};
	
			facebookRewardedVideoAd.RewardedVideoAdDidFailWithError = (error) => {
				onFailedToLoadVideo(videoAdNetworkId, error);
			};
			
			facebookRewardedVideoAd.RewardedVideoAdDidClick = () => {
			};
			
			facebookRewardedVideoAd.RewardedVideoAdWillLogImpression = () => {
			};

			facebookRewardedVideoAd.LoadAd();						
		}
		
		public override bool isVideoAdReady()
		{
			if( didVideoLoad )
			{
				return true;
			} 
			return false;
		}
		
		public override void ShowVideoAd()
		{
			base.ShowVideoAd();
			if( didVideoLoad )
			{
				facebookRewardedVideoAd.Show();
				didVideoLoad = false;
			} else {
				LogManager.sharedManager.LogError("Facebook Rewarded Video Ad requested when the video ad is not ready!") ;
			}
		}
		
		private void unregisterListeners(RewardedVideoAd facebookRewardedVideoAd) 
		{
			facebookRewardedVideoAd.RewardedVideoAdDidLoad = null;
			facebookRewardedVideoAd.RewardedVideoAdComplete = null;
			facebookRewardedVideoAd.RewardedVideoAdDidClose = null;
			facebookRewardedVideoAd.RewardedVideoAdDidFailWithError = null;
			facebookRewardedVideoAd.RewardedVideoAdDidClick = null;
			facebookRewardedVideoAd.RewardedVideoAdWillLogImpression = null;
		}

		/// <summary>
		/// Releases the current ad when the component is destroyed, with the same cleanup that
		/// CacheVideo applies to a replaced ad.
		/// </summary>
		private void OnDestroy()
		{
			if (facebookRewardedVideoAd != null) 
			{
				unregisterListeners(facebookRewardedVideoAd);
				facebookRewardedVideoAd.Dispose();
			}
		}
	}
}
