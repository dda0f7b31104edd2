using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The bar of suspects of the cluedo game: one object per suspect, named after the suspect. The
	/// suspect the player picked is marked larger; a suspect ruled out plays its kill animation
	/// (shrinks away over KILL_ANIMATION_TIME) and is hidden, with the spin button locked meanwhile.
	/// Reset brings every suspect back for a new game.
	/// </summary>
	public class CluedoSuspectsBar : MonoBehaviour
	{
		public const float KILL_ANIMATION_TIME = 1f;
		public const float SELECTED_SCALE = 1.2f;

		public GameObject[] suspects = new GameObject[0];

		private SpinButton m_SpinButton;

		public void init(SpinButton spinButton)
		{
			m_SpinButton = spinButton;
		}

		public void setSeleted(string suspect)
		{
			foreach (GameObject item in suspects)
			{
				item.transform.localScale = Vector3.one * (item.name == suspect ? SELECTED_SCALE : 1f);
			}
		}

		public void playKillAnimationOnSuspect(string victim, Action onComplete)
		{
			GameObject suspect = Array.Find(suspects, s => s.name == victim);
			if (suspect == null)
			{
				onComplete();
				return;
			}
			StartCoroutine(killRoutine(suspect, onComplete));
		}

		private IEnumerator killRoutine(GameObject suspect, Action onComplete)
		{
			setSpinButtonEnabled(false);
			Vector3 startScale = suspect.transform.localScale;
			float time = 0f;
			while (time < KILL_ANIMATION_TIME)
			{
				time += Time.deltaTime;
				suspect.transform.localScale = Vector3.Lerp(startScale, Vector3.zero, time / KILL_ANIMATION_TIME);
				yield return null;
			}
			suspect.SetActive(false);
			setSpinButtonEnabled(true);
			onComplete();
		}

		private void setSpinButtonEnabled(bool isEnabled)
		{
			if (m_SpinButton != null && m_SpinButton.UIButton != null)
			{
				m_SpinButton.UIButton.enabled = isEnabled;
			}
		}

		public void Reset()
		{
			foreach (GameObject item in suspects)
			{
				item.SetActive(true);
				item.transform.localScale = Vector3.one;
			}
		}
	}
}
