using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The pressable icon of a machine in a lobby panel: a press reports the machine's name through
	/// onMachinePress. The owning panel decides what a press does (locked popup, download, open).
	/// </summary>
	public class LobbyMachineButton : MonoBehaviour
	{
		/// <summary>
		/// The stage name of the machine, as named in the game configuration.
		/// </summary>
		public string machineName;

		/// <summary>
		/// The button's clickable item; taken from this GameObject when not assigned.
		/// </summary>
		public tk2dUIItem button;

		public Action<string> onMachinePress;

		void Awake()
		{
			if (button == null)
			{
				button = GetComponent<tk2dUIItem>();
			}
			button.OnClick += onButtonClick;
		}

		void OnDestroy()
		{
			if (button != null)
			{
				button.OnClick -= onButtonClick;
			}
		}

		private void onButtonClick()
		{
			if (onMachinePress != null)
			{
				onMachinePress(machineName);
			}
		}
	}
}
