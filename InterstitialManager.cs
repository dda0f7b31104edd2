/*
 * Sends interstitial and sliding-offer analytics through AnalyticsManager from one lazily created
 * shared instance. Each interstitial report builds a dictionary with the placement and the source
 * enum's name. Each report always ends with a shared event that carries the standard parameters.
 * The ad network classes call the called, shown and clicked reports as they request ads and hear
 * back from their SDKs.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class InterstitialManager{

	public enum InterstitialSource
	{
		CHARTBOOST,
		MELRIRIA,
		APPLOVIN,
		UNITYADS,
		FBAUDIENCE,
	}

	/// <summary>
	/// Created on the first sharedManager call and reused after that; the field is public, so any
	/// code can replace it.
	/// </summary>
	public static InterstitialManager instance;

	public static InterstitialManager sharedManager()
	{
		if(instance == null)
		{
			instance = new InterstitialManager();
		}
		return instance;
	}

	public void reportSlidingAdCalled(IPlayer player)
	{
		AnalyticsManager.sharedManager().reportEventWithStandardParameters("SLIDING_OFFER_CALLED");
	}

	/// <summary>
	/// The duration is sent as text under the key "duration shown".
	/// </summary>
	public void reportSlidingAdShown(IPlayer player, int duration)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>(){
			{"duration shown", duration.ToString()}
		};
		
		AnalyticsManager.sharedManager().reportEventWithStandardParameters("SLIDING_OFFER_SHOWN", parameters);
	}

	public void reportSlidingAdClicked(IPlayer player)
	{
		AnalyticsManager.sharedManager().reportEventWithStandardParameters("SLIDING_OFFER_CLICKED");
	}


	public void reportInterstitialCalled(IPlayer player, string placement, InterstitialSource source)
	{
		Dictionary<string,string> parameters = new Dictionary<string, string>(){
			{"placement", placement},
			{"source", source.ToString()}
		};

		// Chartboost and MelriRia also get a source-named event; other sources get only the shared
		// one.
		if(source == InterstitialSource.CHARTBOOST)
		{
			AnalyticsManager.sharedManager().reportEvent("Chartboost interstitial was called", parameters);	
		}
		else if(source == InterstitialSource.MELRIRIA)
		{
			AnalyticsManager.sharedManager().reportEvent("MelriRia interstitial was called", parameters);
		}

		AnalyticsManager.sharedManager().reportEventWithStandardParameters("INTERSTITIAL_CALLED", parameters);
	}

	public void reportInterstitialShown(IPlayer player, string placement, InterstitialSource source)
	{

		Dictionary<string,string> parameters = new Dictionary<string, string>(){			
			{"placement", placement},
			{"source", source.ToString()}
		};

		if(source == InterstitialSource.CHARTBOOST)
		{
			AnalyticsManager.sharedManager().reportEvent("Chartboost interstitial was shown", parameters);	
		}
		else if(source == InterstitialSource.MELRIRIA)
		{
			AnalyticsManager.sharedManager().reportEvent("MelriRia interstitial was shown", parameters);
		}

		AnalyticsManager.sharedManager().reportEventWithStandardParameters("INTERSTITIAL_SHOWN", parameters);
	}

	/// <summary>
	/// Clicks with no target app id are reported with "N/A" in to_app_id.
	/// </summary>
	public void reportInterstitialClicked(IPlayer player, string placement, InterstitialSource source)
	{
		reportInterstitialClicked(player, placement, source, "N/A");
	}

	/// <summary>
	/// Follows the same dictionary and event pattern as the shown report, plus the to_app_id key.
	/// For example, a MelriRia click sends "MelriRia interstitial was clicked" and then
	/// INTERSTITIAL_CLICKED, both with the same three parameters.
	/// </summary>
	public void reportInterstitialClicked(IPlayer player, string placement, InterstitialSource source, string to_app_id)
	{

		Dictionary<string,string> parameters = new Dictionary<string, string>(){			
			{"placement", placement},
			{"source", source.ToString()},
			{"to_app_id", to_app_id},
		};

		if(source == InterstitialSource.CHARTBOOST)
		{
			AnalyticsManager.sharedManager().reportEvent("Chartboost interstitial was clicked", parameters);	
		}
		else if(source == InterstitialSource.MELRIRIA)
		{
			AnalyticsManager.sharedManager().reportEvent("MelriRia interstitial was clicked", parameters);
		}

		AnalyticsManager.sharedManager().reportEventWithStandardParameters("INTERSTITIAL_CLICKED", parameters);
	}
}
