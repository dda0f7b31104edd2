/*
 * Promotion data extended with an item GameObject, click action, texture, image URL, promotion ID
 * and destroy hook.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IPNSPromotionData : IPromotionData
	{
		void SetItem(GameObject item);
		System.Action onClick { get; }
		Texture2D texture { get; }
		string imgurl { get; }
		string promoID { get; }
		void OnDestroy();
	}
}
