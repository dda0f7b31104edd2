/*
 * Loads the connect reward screen from its prefab and shows the coin amount. A press on connect
 * becomes a login asking for email and friends permissions, and its outcome closes the screen and
 * runs one of the two callbacks. The player set by Create is handed to that login, which marks it
 * connected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Offers coins for connecting Facebook. A successful login closes the screen and runs
	/// onFacebookConnectDone (the stage pays the reward); a failed login or the close button
	/// close it and run onFacebookConnectFail (the stage shows its connect offer again).
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class FacebookConnectRewardScreen : MonoBehaviour
	{
		public const string PREFAB_NAME = "FacebookConnectRewardScreen";

		public tk2dUIItem connectButton;
		public tk2dUIItem closeButton;
		public TMPro.TextMeshPro rewardText;

		public Action onFacebookConnectDone;
		public Action onFacebookConnectFail;

		private Player player;

		public static FacebookConnectRewardScreen Create(Player player, int coinsReward)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME);
			GameObject screenObject = Instantiate(prefab) as GameObject;
			FacebookConnectRewardScreen screen = screenObject.GetComponent<FacebookConnectRewardScreen>();
			screen.player = player;
			// rewardText is optional, so a prefab without it simply shows no amount.
			if (screen.rewardText != null)
			{
				screen.rewardText.text = Tools.getNumericFormatString(coinsReward);
			}
			return screen;
		}

		void Start()
		{
			connectButton.OnClick += onConnect;
			if (closeButton != null)
			{
				// Closing by hand counts as a failed connect, so onFacebookConnectFail runs here
				// too.
				closeButton.OnClick += fail;
			}
		}

		void onConnect()
		{
			// The same parameters are sent again with the failure report, so both events carry the
			// lobby placement.
			Dictionary<string, string> parameters = new Dictionary<string, string> { { "placement", "lobby" } };
			AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FACEBOOK_CONNECT_REWARD_PRESSED, parameters);
			List<string> permissions = new List<string>();
			permissions.Add("email");
			permissions.Add("user_friends");
			// The final true makes the manager raise onDidConnectFacebookRequestAnswer with the
			// player after a successful login.
			FacebookManager.instance.login(player, permissions, () =>
			{
				FacebookManager.instance.reportFBLogin(player, "lobby");
				close();
				if (onFacebookConnectDone != null)
				{
					onFacebookConnectDone();
				}
			}, (result) =>
			{
				AnalyticsManager.sharedManager().reportEventWithStandardParameters(Reporter.REPORT_FACEBOOK_CONNECT_REWARD_FAILED, parameters);
				fail();
			}, true);
		}

		void fail()
		{
			close();
			if (onFacebookConnectFail != null)
			{
				onFacebookConnectFail();
			}
		}

		void close()
		{
			GetComponent<Screen>().Close();
		}
	}
}
