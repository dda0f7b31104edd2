/*
 * Holds an email promotion offer as an IPromotionData. loadData reads coins, premium coins and a
 * promo id from the response's pack and the image URL, then loads the image. It calls onSuccess
 * only once the texture has been stored on this object. isReadyToDisplay needs an image URL, the
 * image in cache or already loaded, and a nonzero coin count. loadPromotionTexture then hands the
 * texture to the screen.
 */
using UnityEngine;
using System;

namespace MelriRia
{
	public class EmailPromotionData : IPromotionData
	{
		public long Premiumcoins{ get; set; }
		public Texture2D emailPromotionTexture;
		public long coins;
		public string saleId = "N/A";
		public string promoid = "N/A";
		string imageURL;
		string m_promotionType = "email_promotion";
		string m_prefabName = "EmailPromotionScreen";
		string m_promotionName = "Email Promotion";

		public bool isReadyToDisplay
		{
			get
			{
				bool hasPromoImageInCache =  imageURL != null && (CachingManager.instance.hasImageInCache(imageURL) || emailPromotionTexture != null);
				// A pack with 0 coins, or one never loaded, is never ready to display.
				bool hasPromotion = coins != 0;
				return hasPromoImageInCache && hasPromotion;
			}
		}

		public string[] visualIndicationTags
		{
			get
			{
				return null;
			}
		}

		public string promotionType
		{
			get
			{
				return m_promotionType;
			}
		}

		public string prefabName
		{
			get
			{
				return m_prefabName;
			}
		}

		public string promotionName
		{
			get
			{
				return m_promotionName;
			}
		}

		public void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed)
		{
			// When not ready, only an error is logged and neither callback runs.
			if(isReadyToDisplay)
			{
				if(emailPromotionTexture != null)
				{
					onLoad(emailPromotionTexture);
				}
				else
				{
					CachingManager.instance.LoadImageFromCacheOrWeb
					(
						imageURL,
						this,
						(texture, sender) =>
						{ 
							onLoad(texture);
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
				LogManager.sharedManager.LogError("Email Promotion is not ready to display!!");
			}
		}

		public void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure)
		{
			bool valid = false;
			if(data)
			{
				bool success = false;
				if(data.hasFieldOfType("success", JSONObject.Type.BOOL))
				{
					var successData = data.GetField("success");
					success = successData.b;
				}
				if(success)
				{
					// The pack is read only when the pack object and the image string are both
					// present.
					if(data.hasFieldOfType("pack", JSONObject.Type.OBJECT) && data.hasFieldOfType("image", JSONObject.Type.STRING))
					{
						var pack = data.GetField("pack");
						if(pack.hasFieldOfType("coins", JSONObject.Type.NUMBER))
						{
							// The value is cast to int before being stored in the long field, so
							// 12.7 becomes 12.
							coins = (int)pack.GetField("coins").n;
						}
						else
						{
							LogManager.instance.LogError("Email promotion: coins does not exist");
							valid = false;
						}

						if(pack.hasFieldOfType("premiumCoins", JSONObject.Type.NUMBER))
						{
							Premiumcoins = (int)pack.GetField("premiumCoins").n;
						}
						else
						{
							LogManager.instance.LogError("Email promotion: coins does not exist");
							valid = false;
						}
						pack.GetStringSafe(out promoid, "promoid");
					}
					// Without an image string, onFailure is called here and the method returns
					// before the final log.
					if(!data.hasFieldOfType("image", JSONObject.Type.STRING))
					{
						LogManager.instance.LogError("Email promotion: image does not exist");
						if(onFailure != null)
						{
							onFailure();
						}
						return;
					}
					var image = data.GetField("image");
					imageURL = image.str;
					// From here the outcome of the call comes from the image load: onSuccess or
					// onFailure runs when it completes, not when loadData returns.
					valid = true;

					CachingManager.instance.LoadImageFromCacheOrWeb
					(
						imageURL,
						this,
						(texture, sender) =>
						{ 
							if(sender == this)
							{
								
								// Storing the texture before calling onSuccess lets
								// isReadyToDisplay pass inside the callback, given nonzero coins.
								emailPromotionTexture = texture;
								if(onSuccess != null)
								{
									onSuccess((EmailPromotionData)sender, placement);
								}
							}
						},
						(sender) =>
						{
							if(sender == this)
							{
								LogManager.sharedManager.LogError("Could not load email promotion image");
								if(onFailure != null)
								{
									onFailure();
								}
							}
						}
					);
				}
			}

			// Reached with valid false when data is falsy or success is not true, and onFailure
			// then runs at once.
			if(valid)
			{
				LogManager.instance.Log("Succesfully got email promotion");
			}
			else if(onFailure != null)
			{
				onFailure();
			}
		}
	}
}
