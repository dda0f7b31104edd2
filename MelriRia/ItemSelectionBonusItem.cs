/*
 * Relays clicks on the tk2d button to the onItemPressed callback with this item, ignoring them
 * while isEnabled is false.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace MelriRia
{
	public class ItemSelectionBonusItem : MonoBehaviour
	{
		public tk2dUIItem button;
		public tk2dSprite sprite;
		public Animator animator;
		public Action<ItemSelectionBonusItem> onItemPressed;
		bool isEnabled = true;

		void Start()
		{
			// Subscribed in Start, so clicks before Start are not relayed.
			button.OnClick += handleClick;
		}

		void handleClick()
		{
			if (!isEnabled)
				return;
			if (onItemPressed != null)
				onItemPressed(this);
		}
	}
}
