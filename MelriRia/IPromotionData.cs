/*
 * Promotion loaded from a JSON object for a placement, which reports success with itself and a
 * string or reports failure. Its texture is loaded separately, and it exposes a display-readiness
 * flag and visual tags.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IPromotionData
	{
		bool isReadyToDisplay { get; }
		string promotionType { get; }
		string prefabName { get; }
		string promotionName { get; }
		string[] visualIndicationTags { get; }
		void loadPromotionTexture(System.Action<Texture2D> onLoad, System.Action onLoadFailed);
		void loadData(JSONObject data, string placement, System.Action<IPromotionData, string> onSuccess, System.Action onFailure);
	}
}
