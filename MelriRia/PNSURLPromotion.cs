/*
 * Represents a news stand promotion that opens a web link when clicked. loadData reads the image
 * URL, target link and promo id from JSON. onClick opens that link and reports an analytics event.
 * Texture loading and readiness follow the same cache-or-stored-texture rule as the other news
 * stand promotions. SetItem and OnDestroy do nothing.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class PNSURLPromotion : IPNSPromotionData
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

		/// <summary>
		/// Has no setter, so the click action is always openUrl. Each read returns a new delegate
		/// for that method.
		/// </summary>
		public Action onClick
		{
			get
			{
				return openUrl;
			}
		}

		public string promoID {
			get {
				return m_PromoId;
			}
		}

		/// <summary>
		/// Opens whatever m_URL holds, which is null if loadData never found a url field, then
		/// reports the promo id and type.
		/// </summary>
		void openUrl ()
		{
			Tools.openUrl(m_URL);
			AnalyticsManager.sharedManager().reportEventWithStandardParameters("PNS_ACTION", new System.Collections.Generic.Dictionary<string, string>()
			    { 
				{ "saleid", m_PromoId },
				{ "type", promotionType }
				});
		}

		/// <summary>
		/// With no imgurl it only logs, so neither callback fires. Once loaded, the texture is kept
		/// and returned directly on later calls.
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
		/// Requires string fields imgurl, url and promoid. Fields read before a missing one stay
		/// set, and the outcome is only logged.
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

				if (data.hasFieldOfType("url", JSONObject.Type.STRING) == true)
					m_URL = data.GetField("url").str;
				else
					success = false;

				if (data.hasFieldOfType("promoid", JSONObject.Type.STRING) == true)
					m_PromoId = data.GetField("promoid").str;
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
				// True once a URL is known and its image is cached or already loaded into texture.
				bool isReady = (imgurl != null) && (CachingManager.instance.hasImageInCache(imgurl) || texture != null);
				return isReady;
			}
		}
		
		public string promotionType
		{
			get
			{
				return "pns_open_url";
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
				return "Panda News Stand Open Url Promotion";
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

		/// <summary>
		/// Set only by loadData from the JSON "url" field and used by openUrl.
		/// </summary>
		string m_URL;

		/// <summary>
		/// Defaults to "N/A", which analytics receives if loadData never set it.
		/// </summary>
		private string m_PromoId = "N/A";

		#region IPNSPromotionData implementation

		public void SetItem (GameObject item)
		{
		}
		

		#endregion

		#region IDisposable implementation

		public void OnDestroy ()
		{
		}

		#endregion
	}
}
