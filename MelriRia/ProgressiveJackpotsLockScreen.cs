using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shown instead of the progressive jackpots preview while the player's level does not allow
	/// the lowest jackpot bet: it tells the level that unlocks the jackpots. Close closes it.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class ProgressiveJackpotsLockScreen : MonoBehaviour
	{
		public tk2dUIItem m_CloseButton;
		public TMPro.TextMeshPro m_LevelText;

		void Start()
		{
			m_CloseButton.OnClick += onCloseClick;
		}

		public void SetLevelToUnlock(int level)
		{
			m_LevelText.text = level.ToString();
		}

		void onCloseClick()
		{
			m_CloseButton.OnClick -= onCloseClick;
			GetComponent<Screen>().Close();
		}
	}
}
