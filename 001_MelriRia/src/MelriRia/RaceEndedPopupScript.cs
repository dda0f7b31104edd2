using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The notice shown when a race ends (RaceLeaderboardScript's raceEndedPrefab); its close
	/// button removes it.
	/// </summary>
	public class RaceEndedPopupScript : MonoBehaviour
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
