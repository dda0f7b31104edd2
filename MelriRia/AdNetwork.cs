/*
 * Base component shared by the interstitial networks. It keeps a displayed flag and a load-failed
 * flag for each placement; subclasses set them from SDK callbacks and callers poll them through
 * the Is... queries. ShowInterstitial must run before a subclass asks its SDK for an ad, because
 * it records the placement as the latest one and creates or resets that placement's flags.
 * Subclasses raise the three Action fields to tell the owner that an ad showed, closed or failed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace MelriRia
{
	public class AdNetwork : MonoBehaviour {
	
		public Action<AdManager.AdNetworkId, string> onInterstitialShow;
		public Action<AdManager.AdNetworkId, string> onInterstitialClosed;
		public Action<AdManager.AdNetworkId, string> onInterstitialLoadFailed;

		protected AdManager.AdNetworkId adNetworkId;

		protected IPlayer player;
		protected string resourceRequestTag;
		
		protected string lastInterstitialPlacement;
		protected Dictionary<string, InterstitialDisplayStatus> interstitialsStatusDictionary = new Dictionary<string, InterstitialDisplayStatus>();

		public AdManager.AdNetworkId AdNetworkId { get{ return adNetworkId; } }

		/// <summary>
		/// Both flags false means a request is still pending; setting either flag ends it.
		/// </summary>
		protected class InterstitialDisplayStatus {
			public bool interstitialDisplayed;
			public bool interstitialLoadFailed;

			public bool isBeingProcessed {
				get { return !interstitialDisplayed && !interstitialLoadFailed; } 
			}
		}
		
		/// <summary>
		/// Unknown placements and null entries answer false in all three queries, so
		/// IsInterstitialBeingProcessed is false before the first ShowInterstitial for a placement.
		/// </summary>
		public bool IsInterstitialDisplayed(string placement){
			if(interstitialsStatusDictionary.ContainsKey(placement)){
				InterstitialDisplayStatus status = interstitialsStatusDictionary[placement];
				if(status != null){
					return status.interstitialDisplayed;
				}
			}
			return false;
		}
		
		public bool IsInterstitialLoadFailed(string placement){
			if(interstitialsStatusDictionary.ContainsKey(placement)){
				InterstitialDisplayStatus status = interstitialsStatusDictionary[placement];
				if(status != null){
					return status.interstitialLoadFailed;
				}
			}
			return false;
		}

		public bool IsInterstitialBeingProcessed(string placement){
			if(interstitialsStatusDictionary.ContainsKey(placement)){
				InterstitialDisplayStatus status = interstitialsStatusDictionary[placement];
				if(status != null){
					return status.isBeingProcessed;
				}
			}
			return false;
		}
		
		public virtual void SetPlayer(IPlayer player) {
			this.player = player;			
		}	
	
		public void SetResourceRequestTag(string resourceRequestTag) {
			this.resourceRequestTag = resourceRequestTag;
		}
		
		public virtual void ShowInterstitial(string placement) {
			lastInterstitialPlacement = placement;
			if(!interstitialsStatusDictionary.ContainsKey(placement)){
				interstitialsStatusDictionary.Add(placement, new InterstitialDisplayStatus());
			}
			InterstitialDisplayStatus status = interstitialsStatusDictionary[placement];
			if(status != null){
				status.interstitialDisplayed = false;
				status.interstitialLoadFailed = false;
			}
		}
	}
}
