using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Sends gifts (coins or free spins) to Facebook friends. A gift needs a logged-in Facebook user:
	/// the server (sendfbgift.php) records it for each recipient, whose inbox then shows it as an
	/// FBGiftAction message.
	/// </summary>
	public class FBGiftsService
	{
		public enum GIFT_TYPE
		{
			COINS,
			FREESPINS
		}

		private const string SEND_GIFT_REQUEST = "sendfbgift.php";

		private static FBGiftsService s_Instance;

		public static FBGiftsService instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new FBGiftsService();
				}
				return s_Instance;
			}
		}

		/// <summary>
		/// onSuccess gets the gift type once the server has recorded the gift; onFailure is called
		/// when nobody is logged in to Facebook, there is no recipient or the request fails;
		/// onComplete is called after either.
		/// </summary>
		public void SendGift(List<string> recipientsIds, GIFT_TYPE giftType, Action<GIFT_TYPE> onSuccess, Action onFailure, Action onComplete)
		{
			if (!FacebookManager.instance.isLoggedIn() || recipientsIds == null || recipientsIds.Count == 0)
			{
				LogManager.sharedManager.LogWarnning("FBGiftsService: cannot send a gift without a Facebook login and a recipient");
				finish(onFailure, onComplete);
				return;
			}

			Dictionary<string, string> parameters = new Dictionary<string, string>
			{
				{ "recipients", string.Join(",", recipientsIds.ToArray()) },
				{ "gift_type", giftType.ToString() },
				{ "access_token", FacebookManager.instance.getAccessToken() },
				{ "appid", GameConfig.data.APP_ID }
			};
			ServerRequest request = ServerRequest.createRequest();
			request.addFields(parameters);
			request.sendRequest(SEND_GIFT_REQUEST,
				(response) =>
				{
					JSONObject json = new JSONObject(response.text, false);
					bool success = json && json.hasFieldOfType("success", JSONObject.Type.BOOL) && json.GetField("success").b;
					if (success)
					{
						AnalyticsManager.sharedManager().reportEventWithStandardParameters("GIFT_SENT", parameters);
						if (onSuccess != null)
						{
							onSuccess(giftType);
						}
						if (onComplete != null)
						{
							onComplete();
						}
					}
					else
					{
						finish(onFailure, onComplete);
					}
				},
				(response) => { finish(onFailure, onComplete); });
		}

		private static void finish(Action onFailure, Action onComplete)
		{
			if (onFailure != null)
			{
				onFailure();
			}
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
