/*
 * Holds one coin pack sale and fills it from a server answer. loadData validates the whole answer
 * first, then replaces every field, clears the held texture and starts the image load; the
 * caller's onSuccess runs only once that image has arrived. isReadyToDisplay needs a pack, an
 * image URL and either the held texture or a cached copy, and loadPromotionTexture refuses to run
 * without it, so loadData must succeed before the texture is asked for.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A single coin pack sale shown by SinglePackScreen: the pack, the sale id, the image and
	/// optional countdown and packs-left counter. loadData keeps the old state unless the whole
	/// answer validates and billing sells the pack.
	/// </summary>
	public class SinglePackDealData : IPromotionData
	{
		private Texture2D m_Texture;
		private string m_TextureUrl;

		public CoinPackData coinPack { get; private set; }
		public string saleId { get; private set; }
		public string Placement { get; private set; }
		public double TimeLeftForPack { get; private set; }
		public int NumberOfPacksLeft { get; private set; }
		public bool DisplayTimeLeftForPack { get; private set; }
		public bool DisplayNumberOfPacksLeft { get; private set; }
		public bool DisplayCoinsNumber { get; private set; }
		public bool showCloseButton { get; private set; }
		private string[] m_VisualIndicationTags;

		public SinglePackDealData()
		{
			saleId = "N/A";
			DisplayCoinsNumber = true;
			showCloseButton = true;
		}

		public virtual string promotionType
		{
			get { return "single_pack_promotion"; }
		}

		public virtual string prefabName
		{
			get { return "SinglePackScreen"; }
		}

		public virtual string promotionName
		{
			get { return "Single Pack Promotion"; }
		}

		public string[] visualIndicationTags
		{
			get { return m_VisualIndicationTags; }
		}

		public bool isReadyToDisplay
		{
			get
			{
				// The cache check lets a texture cached by an earlier session count as ready
				// before it is loaded into memory.
				return coinPack != null && m_TextureUrl != null &&
					(m_Texture != null || CachingManager.instance.hasImageInCache(m_TextureUrl));
			}
		}

		public void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed)
		{
			if (!isReadyToDisplay)
			{
				LogManager.sharedManager.LogError(promotionName + " is not ready to display!!");
				return;
			}
			if (m_Texture != null)
			{
				onLoad(m_Texture);
				return;
			}
			CachingManager.instance.LoadImageFromCacheOrWeb(m_TextureUrl, this,
				(texture, sender) => { onLoad(texture); },
				(sender) => { onLoadFailed(); });
		}

		/// <summary>
		/// Needs success true, a "pack" that billing sells, "image" and "saleid"; the countdown
		/// ("timeLeft", seconds), the packs left ("packsLeft"), their display flags and
		/// "showCloseButton" / "displayCoinsNumber" are optional.
		/// </summary>
		public void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure)
		{
			CoinPackData pack = null;
			string imageUrl = null;
			string sale = null;
			// Validity starts true only when "success" is the boolean true; every later check is
			// ANDed in, so one missing or bad field fails the whole answer.
			bool valid = data && data.hasFieldOfType("success", JSONObject.Type.BOOL) && data.GetField("success").b;
			if (valid)
			{
				pack = CoinPackData.fromJSON(data.GetField("pack"));
				valid = pack != null && BillingManager.sharedManager().hasItem(pack.coinPackTag);
				// The non-short-circuit &= still reads both strings after an earlier failure, but
				// any false result keeps valid false.
				valid &= data.GetStringSafe(out imageUrl, "image");
				valid &= data.GetStringSafe(out sale, "saleid");
			}
			if (!valid)
			{
				LogManager.sharedManager.LogError(promotionName + " data failed validation");
				if (onFailure != null)
				{
					onFailure();
				}
				return;
			}

			// Nothing is assigned before this point, so a rejected answer leaves the previous sale
			// untouched.
			coinPack = pack;
			saleId = sale;
			Placement = placement;
			m_TextureUrl = imageUrl;
			// Dropped so an old image never shows with the new URL; until the load below finishes,
			// readiness rests on the cache.
			m_Texture = null;
			// A missing or non-numeric countdown or packs-left value becomes 0.
			TimeLeftForPack = data.hasFieldOfType("timeLeft", JSONObject.Type.NUMBER) ? data.GetField("timeLeft").n : 0;
			NumberOfPacksLeft = data.hasFieldOfType("packsLeft", JSONObject.Type.NUMBER) ? (int)data.GetField("packsLeft").n : 0;
			DisplayTimeLeftForPack = readBool(data, "displayTimeLeft", false);
			DisplayNumberOfPacksLeft = readBool(data, "displayPacksLeft", false);
			DisplayCoinsNumber = readBool(data, "displayCoinsNumber", true);
			showCloseButton = readBool(data, "showCloseButton", true);
			// Reset so tags from an earlier answer do not outlive one that has no
			// "visualIndications".
			m_VisualIndicationTags = null;
			if (data.hasFieldOfType("visualIndications", JSONObject.Type.ARRAY))
			{
				JSONObject tags = data.GetField("visualIndications");
				m_VisualIndicationTags = new string[tags.Count];
				for (int i = 0; i < tags.Count; ++i)
				{
					m_VisualIndicationTags[i] = tags[i].str;
				}
			}

			// The sender == this checks make each callback act only on loads this object started.
			CachingManager.instance.LoadImageFromCacheOrWeb(m_TextureUrl, this,
				(texture, sender) =>
				{
					if (sender == this)
					{
						m_Texture = texture;
						if (onSuccess != null)
						{
							onSuccess(this, placement);
						}
					}
				},
				(sender) =>
				{
					if (sender == this)
					{
						LogManager.sharedManager.LogError("Could not load " + promotionName + " texture");
						if (onFailure != null)
						{
							onFailure();
						}
					}
				});
		}

		/// <summary>
		/// Falls back unless the field is a real boolean, so "showCloseButton":"false" as a string
		/// still yields true.
		/// </summary>
		private static bool readBool(JSONObject data, string field, bool fallback)
		{
			return data.hasFieldOfType(field, JSONObject.Type.BOOL) ? data.GetField(field).b : fallback;
		}
	}
}
