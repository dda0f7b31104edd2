/*
 * Shows Facebook Audience Network interstitials, building a fresh InterstitialAd on each
 * ShowInterstitial call. The ad is shown as soon as it loads. Its callbacks set this placement's
 * flags from the base class and send the shown and clicked reports. The called report is sent once
 * loading starts.
 */
using UnityEngine;
using MelriRia;

namespace MelriRia
{
	public class FacebookAudienceAdNetwork : AdNetwork 
	{
		private AudienceNetwork.InterstitialAd interstitialAd;
	
		public override void ShowInterstitial(string placement) 
		{	
			bool isTest = false;
			
			base.ShowInterstitial(placement);
			
			string placementId = GameConfig.data.getFBAudiencePlacementID(placement);
			// Without a placement id, the request ends at once as a load failure and no called
			// report is sent.
			if(string.IsNullOrEmpty(placementId) || isTest){
				
				InterstitialDisplayStatus status = interstitialsStatusDictionary[placement];
				status.interstitialLoadFailed = true;
				return;
			}
			
			interstitialAd = new AudienceNetwork.InterstitialAd(placementId);
			interstitialAd.Register(gameObject);
			
			// The displayed flag is set on load, before Show runs, so pollers see success as soon
			// as the ad arrives.
			interstitialAd.InterstitialAdDidLoad = () => {
				InterstitialDisplayStatus status = interstitialsStatusDictionary[placement];
				status.interstitialDisplayed = true;
				interstitialAd.Show();
			};

			interstitialAd.InterstitialAdDidFailWithError = (error) => {
				InterstitialDisplayStatus status = interstitialsStatusDictionary[placement];
				status.interstitialLoadFailed = true;
				Debug.LogError("Interstitial ad failed to load with error: " + error);
			};
			
			interstitialAd.InterstitialAdWillLogImpression = () => {
				InterstitialManager.sharedManager().reportInterstitialShown(player, placement, InterstitialManager.InterstitialSource.FBAUDIENCE);
			};
			
			interstitialAd.InterstitialAdDidClick = () => {
				InterstitialManager.sharedManager().reportInterstitialClicked(player, placement, InterstitialManager.InterstitialSource.FBAUDIENCE);
			};
			
			interstitialAd.InterstitialAdWillClose = () => {
			};

			interstitialAd.LoadAd();			
			
			InterstitialManager.sharedManager().reportInterstitialCalled(player, placement, InterstitialManager.InterstitialSource.FBAUDIENCE);	
		}		
	}
}
