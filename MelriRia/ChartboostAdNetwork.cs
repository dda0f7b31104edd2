/*
 * Connects Chartboost interstitials to the AdNetwork base. Awake subscribes handlers to
 * Chartboost's static events. ShowInterstitial resets the placement's flags, requests the ad at a
 * location built from the placement name, then reports the call. The display and load-fail
 * handlers look up flags by the location's ToString, so that text has to equal the placement key
 * created in the base ShowInterstitial.
 */
using UnityEngine;
using ChartboostSDK;

namespace MelriRia
{
	public class ChartboostAdNetwork : AdNetwork
	{
		void Awake()
		{
			adNetworkId = AdManager.AdNetworkId.Chartboost;
			
			Chartboost.didClickInterstitial += (interstitial) => {
				InterstitialManager.sharedManager().reportInterstitialClicked(player, interstitial.ToString(), InterstitialManager.InterstitialSource.CHARTBOOST);
			};
			
			Chartboost.didDisplayInterstitial += (CBLocation  interstitial) => {
				InterstitialDisplayStatus status = interstitialsStatusDictionary[interstitial.ToString()];
				
				status.interstitialDisplayed = true;
				
				InterstitialManager.sharedManager().reportInterstitialShown(player, interstitial.ToString(), InterstitialManager.InterstitialSource.CHARTBOOST);
				
				onInterstitialShow(adNetworkId, lastInterstitialPlacement);
			};

			Chartboost.didDismissInterstitial += (interstitial) => {
				AnalyticsManager.sharedManager().reportEvent("interstitial was dismissed", null);
				onInterstitialClosed(adNetworkId, lastInterstitialPlacement);
			};

			// Chartboost pause requests go to PauseManager under the "chartboost" key, so the
			// matching UnPause clears the same entry.
			Chartboost.onPause += (paused) => {
				if(paused){
					PauseManager.sharedManager().Pause("chartboost");
				} else {
					PauseManager.sharedManager().UnPause("chartboost");
				}
			};
			
			Chartboost.didFailToLoadInterstitial += (cbLocation, error) => {
				InterstitialDisplayStatus status = interstitialsStatusDictionary[cbLocation.ToString()];
				status.interstitialLoadFailed = true;
				onInterstitialLoadFailed(adNetworkId, lastInterstitialPlacement);
			};
		}

		void Start ()
		{
		}
		
		void Update () {	
		}
		
		public override void ShowInterstitial(string placement) 
		{
			base.ShowInterstitial(placement);

      		Chartboost.showInterstitial(CBLocation.locationFromName(placement));
			
			InterstitialManager.sharedManager().reportInterstitialCalled(player, placement, InterstitialManager.InterstitialSource.CHARTBOOST);
		}
	}
}
