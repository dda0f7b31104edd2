using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One number of the respins column: it shuffles through random numbers for a while, stops on
	/// the number it was given, and hides when the sequence ends.
	/// </summary>
	public class RespinNumbersShuffleGraphicScript : MonoBehaviour
	{
		public TMPro.TextMeshPro numberText;
		public float shuffleDuration = 1f;
		public float shuffleStep = 0.05f;
		public int maxShuffledNumber = 9;

		private Coroutine m_Routine;

		public void startNumberSequence(int finalNumber)
		{
			gameObject.SetActive(true);
			if (m_Routine != null)
			{
				StopCoroutine(m_Routine);
			}
			m_Routine = StartCoroutine(shuffleRoutine(finalNumber));
		}

		public void endNumbersRoutine()
		{
			if (m_Routine != null)
			{
				StopCoroutine(m_Routine);
				m_Routine = null;
			}
			gameObject.SetActive(false);
		}

		private IEnumerator shuffleRoutine(int finalNumber)
		{
			float elapsed = 0f;
			while (elapsed < shuffleDuration)
			{
				setNumber(Random.Range(1, maxShuffledNumber + 1));
				yield return new WaitForSeconds(shuffleStep);
				elapsed += shuffleStep;
			}
			setNumber(finalNumber);
			m_Routine = null;
		}

		private void setNumber(int number)
		{
			if (numberText != null)
			{
				numberText.text = number.ToString();
			}
		}
	}
}
