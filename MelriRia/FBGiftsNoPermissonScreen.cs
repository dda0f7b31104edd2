using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Asks for the friends permission that gifts need. Allowing logs in again with it; once
	/// granted the screen closes and OnSuccess runs. A refused login leaves the screen open.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class FBGiftsNoPermissonScreen : MonoBehaviour
	{
		public tk2dUIItem allowButton;
		public tk2dUIItem closeButton;

		public Action OnSuccess;

		void Start()
		{
			allowButton.OnClick += onAllow;
			if (closeButton != null)
			{
				closeButton.OnClick += close;
			}
		}

		void onAllow()
		{
			List<string> permissions = new List<string>();
			permissions.Add("user_friends");
			// No player is passed: the manager uses the data it was given at start.
			FacebookManager.instance.login(null, permissions, () =>
			{
				close();
				if (OnSuccess != null)
				{
					OnSuccess();
				}
			}, (result) =>
			{
				LogManager.sharedManager.LogWarnning("FBGiftsNoPermissonScreen: friends permission was not granted");
			});
		}

		void close()
		{
			GetComponent<Screen>().Close();
		}
	}
}
