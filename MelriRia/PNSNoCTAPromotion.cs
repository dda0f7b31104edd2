/*
 * Represents a news stand promotion that only shows an image. loadData reads the image URL and
 * promo id from JSON. loadPromotionTexture hands back the stored texture, or loads it through
 * CachingManager and keeps the result for later calls. isReadyToDisplay reports whether the image
 * is already cached or loaded. onClick is settable but is not assigned here, and SetItem and
 * OnDestroy do nothing.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class PNSNoCTAPromotion : IPNSPromotionData
	{
		#region Public Properties
		
		public Texture2D texture
		{
			get;
			set;
		}
		
		public string imgurl
		{
			get;
			set;
		}

		public string promoID
		{
			get;
			set;
		}

		public Action onClick
		{
			get;
			set;
		}
		
		/// <summary>
		/// With no imgurl it only logs, so neither onLoad nor onLoadFailed is called. A loaded
		/// texture is stored, so later calls return it at once without going to the cache.
		/// </summary>
		public void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed)
		{
			if(imgurl != null)
			{
				if(texture!=null)
				{
					onLoad(texture);
				}
				else
				{
					CachingManager.instance.LoadImageFromCacheOrWeb(imgurl, this, 
						(Texture2D _texture, object sender)=>
						{
							texture = _texture;
							onLoad(_texture);
						},(object sender)=>
						{
							onLoadFailed();
						});
				}
			}
			else
			{
				LogManager.sharedManager.LogError(promotionName + " is not ready to display!!");
			}
		}
		
		/// <summary>
		/// Requires string fields imgurl and promoid and only logs the outcome. A field read before
		/// a missing one stays assigned, so valid JSON holding imgurl without promoid still sets
		/// imgurl.
		/// </summary>
		public void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure)
		{
			bool success = true;
			
			if (data)
			{
				if (data.hasFieldOfType("imgurl", JSONObject.Type.STRING) == true)
					imgurl = data.GetField("imgurl").str;
				else
					success = false;

				if (data.hasFieldOfType("promoid", JSONObject.Type.STRING) == true)
					promoID = data.GetField("promoid").str;
				else
					success = false;
			}
			else
			{
				success = false;
			}
			
			if (success == false)
			{
				LogManager.instance.LogError(promotionType + ": failed to pass validation");
				return;
			}

			LogManager.instance.Log("Succesfully got " + promotionType);
		}
		
		public bool isReadyToDisplay
		{
			get
			{
				// Ready once a URL is known and the image is either in the cache or already held
				// as a texture.
				bool isReady = (imgurl != null) && (CachingManager.instance.hasImageInCache(imgurl) || texture != null);
				return isReady;
			}
		}
		
		public string promotionType
		{
			get
			{
				return "panda_newsstand_nocta_promotion";
			}
		}
		
		public string prefabName
		{
			get
			{
				return null;
			}
		}
		
		public string promotionName 
		{
			get 
			{
				return "Panda News Stand No CTA Promotion";
			}
		}
		
		public string[] visualIndicationTags
		{
			get
			{
				return null;
			}
		}
		
		#endregion
		
		public void SetItem (GameObject item)
		{
		}
		

		#region IDisposable implementation

		public void OnDestroy ()
		{
		}

		#endregion
	}
}
