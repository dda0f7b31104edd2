/*
 * Adapts the AppLovin SDK to the AdNetwork base. Awake sets the SDK key, starts the SDK and names
 * this GameObject as the target for its messages. ShowInterstitial records the placement and asks
 * the SDK for an ad. onAppLovinEventReceived turns the SDK's string events into status flags, base
 * callbacks and analytics reports.
 */
using System;
using UnityEngine;
using MelriRia;

public class AppLovinAdNetwork : AdNetwork {

	void Awake()
	{
		adNetworkId = AdManager.AdNetworkId.AppLovin;
		
		AppLovin.SetSdkKey(GameConfig.data.APPLOVIN_SDK_KEY);
		AppLovin.InitializeSdk();
		
		AppLovin.SetUnityAdListener(gameObject.name);
	}

	void Start()
	{
	}
	
	void Update () 
	{	
		
	}
	
	public void  Init()
	{
	
	}

	public override void ShowInterstitial(string placement)
	{
		base.ShowInterstitial ( placement );
		
		AppLovin.ShowInterstitial();
		
		InterstitialManager.sharedManager().reportInterstitialCalled(player, placement, InterstitialManager.InterstitialSource.APPLOVIN);
	}
	


	/// <summary>
	/// Called by name through the listener set in Awake. Every event is tied to
	/// lastInterstitialPlacement, so ShowInterstitial must have run first or the dictionary lookup
	/// finds no entry. A click is reported with an empty placement.
	/// </summary>
	void onAppLovinEventReceived(string ev)
	{
		InterstitialDisplayStatus status = interstitialsStatusDictionary[lastInterstitialPlacement];
		if( string.Equals(ev, "LOADEDINTER") )
		{
		}
		if(string.Equals(ev, "LOADFAILED"))
		{
			status.interstitialLoadFailed = true;
			onInterstitialLoadFailed(adNetworkId, lastInterstitialPlacement);
		}
		if(string.Equals(ev, "DISPLAYEDINTER"))
		{
			status.interstitialDisplayed = true;
			onInterstitialShow(adNetworkId, lastInterstitialPlacement);
			InterstitialManager.sharedManager().reportInterstitialShown(player, lastInterstitialPlacement, InterstitialManager.InterstitialSource.APPLOVIN);
		}
		if(string.Equals(ev, "CLICKED"))
		{
			InterstitialManager.sharedManager().reportInterstitialClicked(player, string.Empty, InterstitialManager.InterstitialSource.APPLOVIN);
		}
		if(string.Equals(ev, "HIDDENINTER"))
		{
			onInterstitialClosed(adNetworkId, lastInterstitialPlacement);
		}
		if( string.Equals(ev, "VIDEOBEGAN") )
		{
		}
		if( string.Equals(ev, "VIDEOSTOPPED") )
		{
		}
	
	}
}
