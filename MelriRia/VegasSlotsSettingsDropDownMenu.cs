using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby's settings menu: its button drops the menu down (and up again), and each entry
	/// (settings, contact us, fan page, Facebook connect, inbox) closes the menu and raises its
	/// action. The inbox entry shows how many messages wait.
	/// </summary>
	public class VegasSlotsSettingsDropDownMenu : MonoBehaviour, IDropDownMenuGUI
	{
		public tk2dUIItem menuButton;

		/// <summary>
		/// The entries' panel, shown while the menu is down.
		/// </summary>
		public GameObject menuPanel;

		public tk2dUIItem settingsButton;
		public tk2dUIItem contactButton;
		public tk2dUIItem fanPageButton;
		public tk2dUIItem facebookConnectButton;
		public tk2dUIItem inboxButton;

		public GameObject inboxCountObject;

		/// <summary>
		/// Set when the menu brings its own settings button instead of the lobby's.
		/// </summary>
		[SerializeField]
		private bool m_HasOverrideSettingsButton = false;

		public Action onSettingsScreenOpen { get; set; }
		public Action onContactScreenOpen { get; set; }
		public Action onFanPageClick { get; set; }
		public Action onFacebookConnectClick { get; set; }
		public Action onInboxClick { get; set; }

		public bool hasOverrideSettingsButton
		{
			get { return m_HasOverrideSettingsButton; }
		}

		private bool isOpen = false;

		void Awake()
		{
			if (menuPanel != null)
			{
				menuPanel.SetActive(false);
			}

			if (menuButton != null)
			{
				menuButton.OnClick += toggleMenu;
			}

			hookEntry(settingsButton, () => onSettingsScreenOpen);
			hookEntry(contactButton, () => onContactScreenOpen);
			hookEntry(fanPageButton, () => onFanPageClick);
			hookEntry(facebookConnectButton, () => onFacebookConnectClick);
			hookEntry(inboxButton, () => onInboxClick);
		}

		/// <summary>
		/// A count of 0 hides the count.
		/// </summary>
		public void setInboxCount(int inboxCount)
		{
			if (inboxCountObject == null)
			{
				return;
			}

			inboxCountObject.SetActive(inboxCount > 0);
			ITextComponent text = (ITextComponent)inboxCountObject.GetComponent(typeof(ITextComponent));
			if (text != null)
			{
				text.text = inboxCount.ToString();
			}
		}

		private void toggleMenu()
		{
			setOpen(!isOpen);
		}

		private void setOpen(bool open)
		{
			isOpen = open;
			if (menuPanel != null)
			{
				menuPanel.SetActive(open);
			}
		}

		/// <summary>
		/// The action is read at press time, since the lobby adds its handlers after Awake.
		/// </summary>
		private void hookEntry(tk2dUIItem entry, Func<Action> action)
		{
			if (entry == null)
			{
				return;
			}

			entry.OnClick += () =>
			{
				setOpen(false);
				Action handler = action();
				if (handler != null)
				{
					handler();
				}
			};
		}
	}
}
