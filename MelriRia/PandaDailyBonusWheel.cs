using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The daily bonus wheel. Spin turns the wheel onto a random slice; the slice's prize is
	/// multiplied by the player's streak of days played (capped at maxStreakMultiplier). Collect
	/// hands the prize and the collect button's position to the lobby and closes the screen. A
	/// player not yet on Facebook may connect from here for the connect reward.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class PandaDailyBonusWheel : MonoBehaviour
	{
		public Transform wheel;
		/// <summary>
		/// The prizes of the slices, clockwise from the pointer.
		/// </summary>
		public long[] slicePrizes = new long[] { 1000, 2000, 5000, 1500, 3000, 10000, 2500, 4000 };
		public int maxStreakMultiplier = 5;
		public float spinDuration = 4f;
		public int fullTurns = 4;

		public tk2dUIItem spinButton;
		public tk2dUIItem collectButton;
		public tk2dUIItem facebookConnectButton;
		public TMPro.TextMeshPro prizeText;

		private Player player;
		private Action<long> onFacebookConnect;
		private Action<long, Vector3> onCollect;
		private long prize;
		private bool spun;
		private bool collected;

		/// <summary>
		/// onFacebookConnect gets the connect reward, onCollect the prize and where it was collected.
		/// </summary>
		public void SetupBonus(Player player, Action<long> onFacebookConnect, Action<long, Vector3> onCollect)
		{
			this.player = player;
			this.onFacebookConnect = onFacebookConnect;
			this.onCollect = onCollect;

			spinButton.OnClick += Spin;
			collectButton.OnClick += Collect;
			collectButton.gameObject.SetActive(false);
			if (facebookConnectButton != null)
			{
				facebookConnectButton.gameObject.SetActive(!player.isConnectedToFB());
				facebookConnectButton.OnClick += connectFacebook;
			}
		}

		/// <summary>
		/// The streak counts from 1, so a first day pays the slice as it is.
		/// </summary>
		static long calculatePrize(long slicePrize, int daysPlayed, int maxStreakMultiplier)
		{
			int multiplier = Mathf.Clamp(daysPlayed, 1, maxStreakMultiplier);
			return slicePrize * multiplier;
		}

		void Spin()
		{
			if (spun)
			{
				return;
			}
			spun = true;
			spinButton.gameObject.SetActive(false);
			int slice = UnityEngine.Random.Range(0, slicePrizes.Length);
			prize = calculatePrize(slicePrizes[slice], player.getConcurrentDaysPlayed(), maxStreakMultiplier);
			StartCoroutine(spinRoutine(slice));
		}

		IEnumerator spinRoutine(int slice)
		{
			float sliceAngle = 360f / slicePrizes.Length;
			float startAngle = wheel != null ? wheel.localEulerAngles.z : 0f;
			// The wheel turns clockwise (negative z) until the slice sits under the pointer.
			float endAngle = -(fullTurns * 360f + slice * sliceAngle);
			float elapsed = 0f;
			while (elapsed < spinDuration)
			{
				elapsed += Time.deltaTime;
				float t = Mathf.Clamp01(elapsed / spinDuration);
				// Eases out: fast at first, slowing to a stop.
				float eased = 1f - (1f - t) * (1f - t) * (1f - t);
				if (wheel != null)
				{
					wheel.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(startAngle, endAngle, eased));
				}
				yield return null;
			}

			if (prizeText != null)
			{
				prizeText.text = Tools.getNumericFormatString(prize);
			}
			collectButton.gameObject.SetActive(true);
		}

		void Collect()
		{
			if (!spun || collected)
			{
				return;
			}
			collected = true;
			if (onCollect != null)
			{
				onCollect(prize, collectButton.transform.position);
			}
			GetComponent<Screen>().Close();
		}

		void connectFacebook()
		{
			List<string> permissions = new List<string>();
			permissions.Add("email");
			permissions.Add("user_friends");
			FacebookManager.instance.login(player, permissions, () =>
			{
				facebookConnectButton.gameObject.SetActive(false);
				FacebookManager.instance.reportFBLogin(player, "daily_bonus");
				if (onFacebookConnect != null)
				{
					onFacebookConnect(GameConfig.data.getFBConnectRewardForPlayer(player));
				}
			}, (result) => { }, true);
		}
	}
}
