/*
 * Promotion screen constructed from a background texture, promotion data, placement and player,
 * and closable.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IPromotionScreen
	{
		void Construct(Texture2D backgroundImage, IPromotionData promotionData, string placement, Player player);
		void Close();
	}
}
