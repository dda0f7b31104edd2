/*
 * Serves the game's own ads: interstitials fetched from getinterstitial.php on request, and
 * sliding icon ads fetched through AdManager every 120 seconds. ShowInterstitial requests an ad,
 * shows its image once it loads, and records the outcome in the per-placement status kept by the
 * AdNetwork base. The sliding loop starts in Start and runs for the object's lifetime. Pause and
 * Continue only flip the flag the loop checks, and displaySliderAd hands each ad to its display
 * coroutine through currentSlidingAd.
 */
namespace MelriRia
{
	using UnityEngine; 
	using System.Collections;
	using System.Collections.Generic;
	
	public class MelriRiaAdNetwork : AdNetwork {
		const int SLIDING_AD_INTERVAL_REQUEST_SECONDS = 120;
	
		/// <summary>
		/// Raised with the loaded image and the ad data; drawing the interstitial is left to the
		/// subscriber.
		/// </summary>
		public event System.Action<Texture2D, InterstitialData> onShowNetworkInterstitial;
		
		private bool f_isShowSlidingOffers;
		private AdData currentSlidingAd;
		
		void Awake ()
		{
			adNetworkId = AdManager.AdNetworkId.MelriRia;
		}
		
		void Start ()
		{
			StartShowingSlidingOffers();
		}
		
		void Update () {	
		}
		
		public override void ShowInterstitial(string placement){
			base.ShowInterstitial (placement);
			fetchInterstitial (player, placement,
			                   (succesData) => {
				// An ad with no image URL, as produced by an empty or null server reply, is
				// ignored: nothing is displayed, no status changes and no event fires.
				if (!string.IsNullOrEmpty (succesData.ImageURL)) {
					displayAd (succesData);
					
					// The status is marked displayed right after the image load starts, before
					// that load finishes.
					InterstitialDisplayStatus interstitialDisplayStatus = interstitialsStatusDictionary[placement];
					interstitialDisplayStatus.interstitialDisplayed = true;
					
					onInterstitialShow.Invoke(adNetworkId, lastInterstitialPlacement);
				} 
			}, 
			                   (failureData) => {
				InterstitialDisplayStatus interstitialDisplayStatus = interstitialsStatusDictionary[placement];
				interstitialDisplayStatus.interstitialLoadFailed = true;
				
				onInterstitialLoadFailed.Invoke(adNetworkId, lastInterstitialPlacement);
			});
			
			// Reported as soon as the request is sent, before either callback runs.
			InterstitialManager.sharedManager().reportInterstitialCalled (player, placement, InterstitialManager.InterstitialSource.MELRIRIA);
		}

	//we need to fetch the ad, display it after we receive it
	public void fetchInterstitial(IPlayer player, string placement, System.Action<InterstitialData> onSuccess, System.Action<InterstitialData> onFailure){
		
		InterstitialData ad = new InterstitialData();
		
		Dictionary<string, string> requestParameters = new Dictionary<string, string> ();
		requestParameters.Add ("placement", placement);
		ServerRequest requestToServer = Reporter.getStandardServerRequestWithParameters (player, requestParameters); 

		requestToServer.sendRequest ("getinterstitial.php",
		                             (successResult) => {
			
			LogManager.sharedManager.Log ("getinterstitial:" + successResult.text);
			
			// Only the first entry of the interstitials array is used. If the reply parses to null
			// or to JSON null, control skips ahead to onSuccess with an ad whose fields are unset.
			JSONObject allInterstitials = new JSONObject(successResult.text);
			if(allInterstitials != null)
			{
				if(!allInterstitials.IsNull)
				{
					JSONObject interstitials = allInterstitials.GetField("interstitials");
					if(interstitials.Count > 0)
					{
						JSONObject firstInterstitial = interstitials[0]; 
						
						JSONObject newInterstitialImageURL = firstInterstitial.GetField("interstitial_image_url");
						JSONObject newAdUrl = firstInterstitial.GetField("ad_url");
						JSONObject newAppId = firstInterstitial.GetField("to_app_id");
						
						ad.ImageURL = newInterstitialImageURL.str;
						ad.AdURL = newAdUrl.str;
						ad.placement = placement;
						ad.to_app_id = newAppId.str;
					}
					else
					{	
						//Because NO interstitials are available we just get the placement for the failure event
						if(onFailure != null)
						{
							ad.placement = placement;
							onFailure.Invoke(ad);
							return;
						}
					}
				}
			}
			
			// Also reached when the list is empty but onFailure is null, in which case onSuccess
			// gets an ad holding only defaults.
			if (onSuccess != null) {
				onSuccess.Invoke (ad);
			}
			
		},
		                             (failureResult) => {
			
			if (onFailure != null) {
				ad.placement = placement;
				onFailure.Invoke (ad);
			}
		});
	}
		
		
		private void displayAd(InterstitialData ad){
			Debug.Log ("loading image: " + ad.ImageURL);
			CachingManager.instance.LoadImageFromCacheOrWeb(ad.ImageURL, this,
			                                                (texture, sender) => {   
				// A time scale of zero drops the loaded ad without showing it or retrying.
				if(0 < Time.timeScale)
				{
					onShowNetworkInterstitial.Invoke(texture, ad);
				}
			},
			                                                (sender) => {
				Debug.LogError("Could not load Interstitial Image, Not Displaying");
			}
			                                                );
		}
		
		/// <summary>
		/// Start showing the sliding offers until PauseShowingSlidingOffers is called.
		/// </summary>
		private void StartShowingSlidingOffers()
		{
			f_isShowSlidingOffers = true;
			
			StartCoroutine(SlidingAdAppearanceTimer());
		}
		
		/// <summary>
		/// Pauses the showing of the sliding offers
		/// </summary>
		public void PauseShowingSlidingOffers()
		{
			f_isShowSlidingOffers = false;
		}
		
		/// <summary>
		/// Continues the showing of the sliding offers.
		/// </summary>
		public void ContinueShowingSlidingOffers()
		{
			f_isShowSlidingOffers = true;
		}
		
		/// <summary>
		/// Appears the Sliding Ad after definable time
		/// </summary>
		private IEnumerator SlidingAdAppearanceTimer()
		{		
			while(true)
			{			
				// The wait comes before the check, so the first sliding ad is requested 120
				// seconds after Start. An interval that ends while paused is skipped, not
				// deferred.
				yield return new WaitForSeconds (SLIDING_AD_INTERVAL_REQUEST_SECONDS);
				if (f_isShowSlidingOffers) 
				{			
					ShowSlidingAd();
				}
			}
		}
		
		/// <summary>
		/// Requests a sliding ad from the server, and displays it if there is more than 0 available
		/// </summary>
		private void ShowSlidingAd()
		{
			
			Debug.Log("Sliding ad called");
			AdManager.instance.fetchSlidingAd(player, onSlidingIconReceived);
			InterstitialManager.sharedManager().reportSlidingAdCalled(player);
			
		}
		
		private void onSlidingIconReceived(AdData slidingData)
		{
			if (!string.IsNullOrEmpty (slidingData.ImageURL))
			{
				displaySliderAd(slidingData);
			}
		}
		
		private void displaySliderAd(AdData ad){
			Debug.Log ("loading image for slider: " + ad.ImageURL);
			// Stored for displaySliderAdRutine, which reads this field when it starts instead of
			// taking the ad as an argument.
			currentSlidingAd = ad;
			CachingManager.instance.LoadImageFromCacheOrWeb(ad.ImageURL, this, 
			                                                (texture, sender) => { 
				StartCoroutine(displaySliderAdRutine(texture, sender)); },
			                                                (sender) => {
				Debug.LogError("Could not load Sliding Ad Image, Not Displaying");
			}
			                                                );
		}
		
		private IEnumerator displaySliderAdRutine(Texture2D texture, object sender)
		{					    
			AdData ad = currentSlidingAd;
			
			GameObject sliderPrefab = ResourceManager.sharedManager.LoadPrefab ("IconSlider");
			GameObject sliderObject = Instantiate (sliderPrefab);
			AdSlider sliderScript = sliderObject.GetComponent<AdSlider> ();
			sliderScript.loadAd (texture, ad, this.onSlidingAdClicked);
			sliderScript.ShowSlider (duration:2);
			
			InterstitialManager.sharedManager().reportSlidingAdShown(player, ad.Duration_Sec);
			
			// The slider stays up for at least 2.5 seconds: a Duration_Sec of 1 gives 2.5 and a
			// Duration_Sec of 8 gives 8. The wait starts when ShowSlider is called.
			yield return new WaitForSeconds(Mathf.Max(2.5f, ad.Duration_Sec));
			sliderScript.hideSlider(duration:2);
		}
		
		
		private void onSlidingAdClicked()
		{
			InterstitialManager.sharedManager().reportSlidingAdClicked(player);
		}
	}
}
