using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Scrolls the trail map vertically: the content moves so that a node comes to the anchor
	/// point, the centre of the view.
	/// </summary>
	public class PandaTrailScrollComponent : MonoBehaviour
	{
		public PandaTrailManager trailManager;
		public Transform scrollContent;
		public GameObject anchorPoint;
		public float focusTime = 0.5f;

		/// <summary>
		/// Centres the view at once on the node of the middle chapter with this id.
		/// </summary>
		public void adjustViewAccordingToLastPlayedNode(int lastPlayedNodeIndex)
		{
			if (trailManager == null || trailManager.middleChapterObject == null)
			{
				return;
			}

			PandaTrailNode node = trailManager.middleChapterObject.GetComponent<PandaTrailChapter>().getNodeFromIDInChapter(lastPlayedNodeIndex);
			if (node != null)
			{
				scrollContent.position += new Vector3(0f, getOffsetToAnchor(node.transform.position), 0f);
			}
		}

		/// <summary>
		/// Slides the view to the node at this position; the routine ends when it is centred.
		/// </summary>
		public IEnumerator focusOnNodePositionRoutine(Vector3 nodePosition, int chapterID)
		{
			float offset = getOffsetToAnchor(nodePosition);
			if (Mathf.Approximately(offset, 0f))
			{
				yield break;
			}

			Go.addTween(scrollContent.positionTo(focusTime, new Vector3(0f, offset, 0f), true));
			yield return new WaitForSeconds(focusTime);
		}

		private float getOffsetToAnchor(Vector3 position)
		{
			return anchorPoint.transform.position.y - position.y;
		}
	}
}
