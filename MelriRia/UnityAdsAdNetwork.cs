/*
 * Plays Unity Ads videos through the VideoAdNetwork callbacks and reports readiness from the SDK's
 * placement state.
 */
namespace MelriRia
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.Advertisements;
	
	public class UnityAdsAdNetwork : VideoAdNetwork 
	{
		private bool isCaching;

		public override void ShowVideoAd()
		{
			base.ShowVideoAd();

			ShowOptions showOptions = new ShowOptions();
			showOptions.resultCallback =  delegate(ShowResult result){
				// Finished fires onVideoSeen and Failed fires onFailedToLoadVideo, while Skipped
				// fires neither; every result then calls OnDismissVideo.
				if(result == ShowResult.Finished)
				{
					if(onVideoSeen != null)
					{
						onVideoSeen(videoAdNetworkId);
					}
				}
				else if(result == ShowResult.Failed)
				{
					if(onFailedToLoadVideo != null)
					{
						onFailedToLoadVideo(videoAdNetworkId, "failed in show result");
					}
				}
				OnDismissVideo();
			};
			
			Advertisement.Show(showOptions);
		}

		public override void CacheVideo()
		{
			// Does not call base.CacheVideo, so the display status flags are not reset; it only
			// makes isVideoAdReady return false for 0.1 seconds.
			StartCoroutine(waitForCache());
		}

		private IEnumerator waitForCache()
		{
			isCaching = true;
			yield return new WaitForSeconds(0.1f);
			isCaching = false;
		}

		public override bool isVideoAdReady()
		{
			if(isCaching)
			{
				return false;
			}
			return Advertisement.GetPlacementState() == PlacementState.Ready;
		}
	}
}
