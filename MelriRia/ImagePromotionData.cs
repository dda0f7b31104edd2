using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A promotion shown on its screen with the server's image: the answer needs success true and
	/// an "image" url (and what readData asks for), and the promotion is handed on only once its
	/// image is loaded. The url, video and inbox promotions build on it.
	/// </summary>
	public abstract class ImagePromotionData : IPromotionData
	{
		private string m_ImageUrl;
		private Texture2D m_Texture;

		public abstract string promotionType { get; }
		public abstract string prefabName { get; }
		public abstract string promotionName { get; }

		public string[] visualIndicationTags { get { return null; } }

		public bool isReadyToDisplay
		{
			get { return m_ImageUrl != null && (m_Texture != null || CachingManager.instance.hasImageInCache(m_ImageUrl)); }
		}

		/// <summary>
		/// Reads the promotion's own fields; false when one it needs is missing.
		/// </summary>
		protected virtual bool readData(JSONObject data)
		{
			return true;
		}

		public void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed)
		{
			if (m_Texture != null)
			{
				onLoad(m_Texture);
			}
			else
			{
				LogManager.sharedManager.LogError(promotionName + " is not ready to display!!");
				onLoadFailed();
			}
		}

		public void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure)
		{
			string imageUrl;
			if (!data || !data.hasFieldOfType("success", JSONObject.Type.BOOL) || !data.GetField("success").b ||
				!data.GetStringSafe(out imageUrl, "image") || !readData(data))
			{
				LogManager.sharedManager.LogError(promotionName + ": the promotion answer failed validation");
				onFailure();
				return;
			}
			m_ImageUrl = imageUrl;
			CachingManager.instance.LoadImageFromCacheOrWeb(imageUrl, this,
				(texture, sender) =>
				{
					m_Texture = texture;
					onSuccess(this, placement);
				},
				(sender) =>
				{
					LogManager.sharedManager.LogError("Could not load " + promotionName + " image");
					onFailure();
				});
		}
	}
}
