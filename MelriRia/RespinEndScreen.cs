using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shown when the respins are over; its close button closes it and runs onClose.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class RespinEndScreen : MonoBehaviour
	{
		public tk2dUIItem m_CloseButton;

		public Action onClose;

		void Start()
		{
			m_CloseButton.OnClick += onCloseClick;
		}

		void onCloseClick()
		{
			m_CloseButton.OnClick -= onCloseClick;
			GetComponent<Screen>().Close(() =>
			{
				if (onClose != null)
				{
					onClose();
				}
			});
		}
	}
}
