using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The frame in the puzzle bag that the collected pieces fill. Each piece is a child object
	/// named by its item ID, hidden until collected; a full frame shows the win it pays before
	/// handing back.
	/// </summary>
	public class PuzzleFrame : MonoBehaviour
	{
		public List<GameObject> pieces = new List<GameObject>();
		public GameObject completeObject;
		public GameObject winTextObject;
		public float completeDisplayDuration = 2f;

		public int getTotalNumberOfPieces()
		{
			return pieces.Count;
		}

		public Vector3 getPuzzleItemPositon(string itemID)
		{
			GameObject piece = findPiece(itemID);
			return piece != null ? piece.transform.position : transform.position;
		}

		/// <summary>
		/// Shows the piece of the item and returns it; null for an ID the frame has no piece for.
		/// </summary>
		public GameObject ShowItem(string itemID)
		{
			GameObject piece = findPiece(itemID);
			if (piece != null)
			{
				piece.SetActive(true);
			}
			return piece;
		}

		public void Reset()
		{
			foreach (GameObject piece in pieces)
			{
				piece.SetActive(false);
			}
			if (completeObject != null)
			{
				completeObject.SetActive(false);
			}
		}

		public void showCompleteExperience(Action onEnd, long winAmount)
		{
			if (completeObject != null)
			{
				completeObject.SetActive(true);
			}
			if (winTextObject != null)
			{
				ITextComponent winText = winTextObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
				if (winText != null)
				{
					winText.text = Tools.getNumericFormatString(winAmount);
				}
			}
			StartCoroutine(endAfterDisplay(onEnd));
		}

		private IEnumerator endAfterDisplay(Action onEnd)
		{
			yield return new WaitForSeconds(completeDisplayDuration);
			if (onEnd != null)
			{
				onEnd();
			}
		}

		private GameObject findPiece(string itemID)
		{
			foreach (GameObject piece in pieces)
			{
				if (piece != null && piece.name == itemID)
				{
					return piece;
				}
			}
			return null;
		}
	}
}
