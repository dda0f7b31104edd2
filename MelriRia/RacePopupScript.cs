using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A race notice (RaceStartedPopupScript, RaceEndedPopupScript): its close button removes it.
	/// </summary>
	public abstract class RacePopupScript : MonoBehaviour
	{
		public tk2dUIItem m_CloseButton;

		void Start()
		{
			m_CloseButton.OnClick += onCloseButtonClick;
		}

		void OnDestroy()
		{
			if (m_CloseButton != null)
			{
				m_CloseButton.OnClick -= onCloseButtonClick;
			}
		}

		private void onCloseButtonClick()
		{
			m_CloseButton.OnClick -= onCloseButtonClick;
			Destroy(gameObject);
		}
	}
}
