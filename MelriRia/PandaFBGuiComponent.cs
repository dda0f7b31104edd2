using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby's Facebook corner: while the player is not connected it shows the connect button,
	/// whose press goes to the action given to Create; once connected it shows the connected state
	/// instead.
	/// </summary>
	public class PandaFBGuiComponent : MonoBehaviour
	{
		public tk2dUIItem connectButton;

		/// <summary>
		/// Shown once the player is connected.
		/// </summary>
		public GameObject connectedObject;

		private Action onConnectPress;

		public void Create(Action onConnectPress)
		{
			this.onConnectPress = onConnectPress;
			connectButton.OnClick += onConnectButtonClick;
		}

		/// <summary>
		/// isConnected: whether the player is logged in to Facebook.
		/// </summary>
		public void UpdateState(bool isConnected, Player player)
		{
			connectButton.gameObject.SetActive(!isConnected);
			if (connectedObject != null)
			{
				connectedObject.SetActive(isConnected);
			}
		}

		void OnDestroy()
		{
			if (connectButton != null)
			{
				connectButton.OnClick -= onConnectButtonClick;
			}
		}

		private void onConnectButtonClick()
		{
			if (onConnectPress != null)
			{
				onConnectPress();
			}
		}
	}
}
