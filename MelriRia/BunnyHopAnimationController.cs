using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the bunny hop board: one object per field (fields, in board order, each with an
	/// optional label for its reward in total bets) and the bunny standing on one of them. A round
	/// shows the dice, then moves the bunny field by field (HOP_TIME each, faster on auto spin) and
	/// ends with the spin button unlocked again.
	/// </summary>
	public class BunnyHopAnimationController : MonoBehaviour
	{
		public const float HOP_TIME = 0.4f;
		public const float DICE_TIME = 1f;

		public Transform bunny;
		public Transform[] fields = new Transform[0];
		public GameObject diceTextObject;

		private GameObject m_SpinButton;

		public void setup(GameObject spinButton, string machineTag)
		{
			m_SpinButton = spinButton;
		}

		public void SetBunnyAtIndex(int index)
		{
			if (bunny != null && index >= 0 && index < fields.Length)
			{
				bunny.position = fields[index].position;
			}
		}

		public void DisplayBoard(List<int> board)
		{
			for (int i = 0; i < fields.Length && i < board.Count; i++)
			{
				setText(fields[i].gameObject, board[i] > 0 ? "x" + board[i] : string.Empty);
			}
		}

		public void playBunnyHopExperienceAnimation(List<BunnyHopSideExperienceMove> moves, int diceResult, BunnyHopSideExperienceSymbolData symbolData, bool isAutoSpinOn, bool inFreeSpins, Action onComplete)
		{
			StartCoroutine(hopRoutine(moves, diceResult, isAutoSpinOn, onComplete));
		}

		private IEnumerator hopRoutine(List<BunnyHopSideExperienceMove> moves, int diceResult, bool isAutoSpinOn, Action onComplete)
		{
			if (m_SpinButton != null)
			{
				m_SpinButton.SetActive(false);
			}
			float speed = isAutoSpinOn ? 2f : 1f;
			setText(diceTextObject, diceResult.ToString());
			yield return new WaitForSeconds(DICE_TIME / speed);
			foreach (BunnyHopSideExperienceMove move in moves)
			{
				SetBunnyAtIndex(move.Position);
				yield return new WaitForSeconds(HOP_TIME / speed);
			}
			if (m_SpinButton != null)
			{
				m_SpinButton.SetActive(true);
			}
			onComplete();
		}

		private static void setText(GameObject textObject, string text)
		{
			if (textObject == null)
			{
				return;
			}
			ITextComponent textComponent = textObject.GetComponentInChildren(typeof(ITextComponent)) as ITextComponent;
			if (textComponent != null)
			{
				textComponent.text = text;
			}
		}
	}
}
