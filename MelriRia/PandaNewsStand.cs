using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby's news stand, the panel of promotion items. PandaLobby creates it for the player
	/// once the lobby has its player. It asks the server for the promotions of its placement
	/// (getpromotion.php answers them under "promotions", each with its "promotion_type" and its
	/// own fields), and each promotion whose image loads becomes one item (page) in the swiped
	/// container, its press running the promotion's action. A swipe turns to the next or previous
	/// page unless the page shown is locked (PandaNewsStandItem.lockOnSwipe).
	/// </summary>
	public class PandaNewsStand : MonoBehaviour
	{
		public const string PLACEMENT = "news_stand";

		/// <summary>How far (in screen pixels) a swipe goes before it turns the page.</summary>
		private const float SWIPE_DISTANCE_TO_TURN = 50f;

		[SerializeField]
		private PandaSlotsLobbyGUI m_GUI;
		[SerializeField]
		private SwipeAnimationComponent m_ItemsContainer;
		[SerializeField]
		private GameObject m_ItemPrefab;
		[SerializeField]
		private GameObject m_DownloadLayerPrefab;
		[SerializeField]
		private SwipeControl m_SwipeControl;
		/// <summary>The distance between two pages along x.</summary>
		public float itemSpacing;
		public float SWIPE_ANIMATION_DURATION = 0.3f;

		private Player player;
		private List<IPNSPromotionData> m_Promotions = new List<IPNSPromotionData>();
		private List<PandaNewsStandItem> m_Items = new List<PandaNewsStandItem>();
		private List<IPNSPromotionData> m_ItemPromotions = new List<IPNSPromotionData>();
		private int m_CurrentPage;
		private float m_Swipe;

		public void Create(Player player)
		{
			this.player = player;
			gameObject.SetActive(true);

			if (m_SwipeControl != null)
			{
				m_SwipeControl.OnSwipeDelta += onSwipeDelta;
			}

			ServerRequest request = Reporter.getStandardServerRequestWithParameters(player, new Dictionary<string, string> { { "placement", PLACEMENT } });
			request.sendRequest("getpromotion.php", onPromotionsReceived);
		}

		private void onPromotionsReceived(ServerResponse response)
		{
			JSONObject json = new JSONObject(response.text, false);
			if (!json || !json.hasFieldOfType("promotions", JSONObject.Type.ARRAY))
			{
				return;
			}

			foreach (JSONObject promotionJson in json.GetField("promotions").list)
			{
				string type;
				IPNSPromotionData promotion = promotionJson.GetStringSafe(out type, "promotion_type") ? createPromotion(type) : null;
				if (promotion == null)
				{
					LogManager.sharedManager.LogWarnning("PandaNewsStand: unknown promotion type " + type);
					continue;
				}
				// The news-stand promotions call neither callback: they only read their fields.
				promotion.loadData(promotionJson, PLACEMENT, null, null);
				m_Promotions.Add(promotion);
				promotion.loadPromotionTexture((texture) => addItem(promotion, texture), () =>
				{
					LogManager.sharedManager.LogError("PandaNewsStand: could not load the image of " + promotion.promotionName);
				});
			}
		}

		private IPNSPromotionData createPromotion(string type)
		{
			switch (type)
			{
				case "panda_newsstand_nocta_promotion": return new PNSNoCTAPromotion();
				case "pns_open_machine": return new PNSOpenMachinePromotion(m_GUI, m_ItemsContainer, m_DownloadLayerPrefab);
				case "pns_open_url": return new PNSURLPromotion();
				default: return null;
			}
		}

		/// <summary>
		/// Pages follow each other along x in the server's order; a promotion whose image does not
		/// load has no page.
		/// </summary>
		private void addItem(IPNSPromotionData promotion, Texture2D texture)
		{
			GameObject itemObject = Instantiate(m_ItemPrefab) as GameObject;
			itemObject.transform.SetParent(m_ItemsContainer.transform, false);

			PandaNewsStandItem item = itemObject.GetComponent<PandaNewsStandItem>();
			item.Show(texture, promotion.onClick);
			promotion.SetItem(itemObject);

			int page = m_ItemPromotions.FindAll(shown => m_Promotions.IndexOf(shown) < m_Promotions.IndexOf(promotion)).Count;
			m_Items.Insert(page, item);
			m_ItemPromotions.Insert(page, promotion);
			for (int i = 0; i < m_Items.Count; i++)
			{
				m_Items[i].transform.localPosition = new Vector3(i * itemSpacing, 0, 0);
			}
		}

		/// <summary>
		/// A swipe to the left shows the next page, to the right the previous one; the first and
		/// last pages stay where they are.
		/// </summary>
		private void onSwipeDelta(Vector2 delta)
		{
			if (m_Items.Count < 2 || m_Items[m_CurrentPage].lockOnSwipe)
			{
				m_Swipe = 0;
				return;
			}

			m_Swipe += delta.x;
			if (Mathf.Abs(m_Swipe) < SWIPE_DISTANCE_TO_TURN)
			{
				return;
			}
			m_CurrentPage = Mathf.Clamp(m_CurrentPage + (m_Swipe < 0 ? 1 : -1), 0, m_Items.Count - 1);
			m_Swipe = 0;

			Transform container = m_ItemsContainer.transform;
			Go.killAllTweensWithTarget(container);
			Go.to(container, SWIPE_ANIMATION_DURATION, new GoTweenConfig().
				localPosition(new Vector3(-m_CurrentPage * itemSpacing, container.localPosition.y, container.localPosition.z)));
		}

		void OnDestroy()
		{
			if (m_SwipeControl != null)
			{
				m_SwipeControl.OnSwipeDelta -= onSwipeDelta;
			}
			foreach (IPNSPromotionData promotion in m_Promotions)
			{
				promotion.OnDestroy();
			}
		}
	}
}
