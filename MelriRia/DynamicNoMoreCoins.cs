/*
 * Fetches a coin-pack offer from the server, keeps it, and serves its image to callers. pollServer
 * parses the response and checks every pack. Only when all packs pass does it replace the stored
 * packs, image URL, sale id and text flag, and start loading the image into a cached texture.
 * isReadyToDisplay needs that image (cached or loaded) and at least one pack. So pollServer must
 * succeed before loadDynamicNoMoreCoinsTexture does anything but log an error.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace MelriRia
{
	public class DynamicNoMoreCoins
	{
		public bool isReadyToDisplay
		{
			get 
			{ 
				bool hasImageInCache = CachingManager.instance.hasImageInCache(imageURL) || noMoreCoinsTexture != null;
				// A response with an empty packs array still passes validation (0 valid of 0) and
				// stores an empty list, so readiness stays false.
				bool hasCoinsPack = coinPacks.Count > 0;
				return hasImageInCache && hasCoinsPack;
			}
		}

		public void loadDynamicNoMoreCoinsTexture(Action<Texture2D, string, bool> onLoad, Action onLoadFailed)
		{
			// When not ready, neither callback is invoked; the caller only gets a logged error.
			if(isReadyToDisplay)
			{
				// Reuses the texture stored by pollServer's image load when it has arrived;
				// otherwise loads it through the caching manager.
				if(noMoreCoinsTexture != null)
				{
					onLoad(noMoreCoinsTexture, saleId, showCoinsAmountText);
				}
				else
				{
					CachingManager.instance.LoadImageFromCacheOrWeb
					(
						imageURL,
						this,
						(texture, sender) =>
						{ 
							// saleId and showCoinsAmountText are read when the image arrives, so
							// they carry the values from the latest successful poll.
							onLoad(texture, saleId, showCoinsAmountText);
						},
						(sender) =>
						{
							onLoadFailed();
						}
					);
				}
			}
			else
			{
				LogManager.sharedManager.LogError("DynamicNoMoreCoins is not ready to display!!");
			}
		}

		public List<CoinPackData> getCoinPacks()
		{
			// Returns the stored list itself, so changes the caller makes to it show up in
			// readiness and in later calls.
			return coinPacks;
		}

		public void pollServer(IPlayer player)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest
			(
				"getdynamicnomorecoins.php",
				(www) => 
				{  
					LogManager.instance.Log(www.text);
					JSONObject json = new JSONObject(www.text, false);
					bool valid = false;
					if(json)
					{
						bool success = false;
						if(json.hasFieldOfType("success", JSONObject.Type.BOOL))
						{
							var successData = json.GetField("success");
							success = successData.b;
						}
						// Needs success true, a packs array and an image string; otherwise valid
						// stays false and the failure is logged below.
						if(success && json.hasFieldOfType("packs", JSONObject.Type.ARRAY) && json.hasFieldOfType("image", JSONObject.Type.STRING))
						{
							var packsJson = json.GetField("packs");
							bool packValid = false;
							List<CoinPackData> validPacks = new List<CoinPackData>();
							for(int i = 0; i < packsJson.Count; i ++)
							{
								var pack = packsJson[i];

								string coinPackTag = string.Empty;
								if(pack.hasFieldOfType("coinPackTag", JSONObject.Type.STRING))
								{
									coinPackTag = pack.GetField("coinPackTag").str;
									// Packs whose tag the billing manager does not know are
									// skipped without an error log.
									if(BillingManager.sharedManager().hasItem(coinPackTag) == false)
									{
										continue;
									}
								}
								else
								{
									LogManager.instance.LogError("DynamicNoMoreCoins:coinPackTag does not exist");
									continue;	
								}

								double dollars = 0.0;
								if(pack.hasFieldOfType("dollars", JSONObject.Type.NUMBER))
								{
									dollars = pack.GetField("dollars").f;
								}
								else
								{
									LogManager.instance.LogError("DynamicNoMoreCoins:dollars does not exist");
									continue;
								}

								long coins = 0;
								if(pack.hasFieldOfType("coins", JSONObject.Type.NUMBER))
								{
									// The numeric value is truncated by the cast, e.g. 1500.9
									// becomes 1500.
									coins = (long)pack.GetField("coins").n;
								}
								else
								{
									LogManager.instance.LogError("DynamicNoMoreCoins:coins does not exist");
									continue;
								}

								long free_coins = 0;
								if(pack.hasFieldOfType("freeCoins", JSONObject.Type.NUMBER))
								{
									free_coins = (long)pack.GetField("freeCoins").n;
								}
								else
								{
									LogManager.instance.LogError("DynamicNoMoreCoins:freeCoins does not exist");
									continue;
								}

								int premium_coins = 0;
								// premiumCoins is optional: when it is missing the pack is still
								// kept, with 0 premium coins.
								if(pack.hasFieldOfType("premiumCoins", JSONObject.Type.NUMBER))
								{
									premium_coins = (int)pack.GetField("premiumCoins").n;
								}
								else
								{
									LogManager.instance.LogError("DynamicNoMoreCoins:premiumCoins does not exist");
								}
								CoinPackData packData = new CoinPackData(coinPackTag, dollars, coins, free_coins, premium_coins);
								validPacks.Add(packData);
							}
							// All or nothing: if the response has 3 packs and one is skipped, 2 ≠
							// 3, so nothing below runs and the earlier packs, image and sale id
							// stay in place.
							if(validPacks.Count == packsJson.Count)
							{
								packValid = true;
							}
							if(packValid)
							{
								coinPacks = validPacks;
								var image = json.GetField("image");
								if(json.hasFieldOfType("showCoinsAmountText", JSONObject.Type.BOOL))
								{
									// When showCoinsAmountText or saleid is missing, the value
									// from an earlier poll (or the default) is kept while packs
									// and image are still replaced.
									showCoinsAmountText = json.GetField("showCoinsAmountText").b;
								}
								else
								{
									LogManager.instance.LogError("DynamicNoMoreCoins:show coins amount missing");
								}
								if(json.hasFieldOfType("saleid", JSONObject.Type.STRING))
								{
									saleId = json.GetField("saleid").str;
								}
								else
								{
									LogManager.instance.LogError("DynamicNoMoreCoins:saleid does not exist");
								}
								imageURL = image.str;
								valid = true;
								CachingManager.instance.LoadImageFromCacheOrWeb
								(
									imageURL,
									this,
									(texture, sender) =>
									{ 
										// The texture is stored only when the callback names this
										// object as sender.
										if(sender == this)
										{
											noMoreCoinsTexture = texture;
										}
									},
									(sender) =>
									{
										if(sender == this)
										{
											LogManager.sharedManager.LogError("Could not load dynamic no more coins image");
										}
									}
								);
							}
						}
					}
					// valid reflects only the response checks; a later image-load failure does not
					// change it.
					if(!valid)
					{
						LogManager.instance.LogError("Dynamic no more coins failed to pass validation");
					}
					else
					{
						LogManager.instance.Log("Succesfully got dynamic no more coins");
					}
				},
				(www) => 
				{  
					// A failed request only logs a warning; all stored data is left as it was.
					LogManager.instance.LogWarnning("Dynamic no more coins couldn't get response from server");
				}
			);
		}

		Texture2D noMoreCoinsTexture;
		bool showCoinsAmountText;
		List<CoinPackData> coinPacks = new List<CoinPackData>();
		string imageURL = string.Empty;
		/// <summary>
		/// Stays "N/A" until a response provides a saleid string.
		/// </summary>
		string saleId = "N/A";
	}
}
