using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A chapter of the trail map: its nodes, and the points where its path joins the chapter
	/// below (lower) and above (upper). Clicks on its nodes are passed on with the chapter.
	/// </summary>
	public class PandaTrailChapter : MonoBehaviour
	{
		[SerializeField]
		private int chapterID;

		public Transform upperAttachmentPoint;
		public Transform lowerAttachmentPoint;

		public List<PandaTrailNode> chapterNodes = new List<PandaTrailNode>();

		public Action<PandaTrailChapter, PandaTrailNode> onChapterNodeClick;

		private void Awake()
		{
			if (chapterNodes.Count == 0)
			{
				chapterNodes.AddRange(GetComponentsInChildren<PandaTrailNode>(true));
			}

			foreach (PandaTrailNode node in chapterNodes)
			{
				node.setChapterID(chapterID);
				node.onNodeClick = onNodeClick;
			}
		}

		private void onNodeClick(PandaTrailNode node)
		{
			if (onChapterNodeClick != null)
			{
				onChapterNodeClick(this, node);
			}
		}

		public int getChapterID()
		{
			return chapterID;
		}

		public float getUpperAttachmentPointYValue()
		{
			return upperAttachmentPoint.position.y;
		}

		public float getLowerAttachmentPointYValue()
		{
			return lowerAttachmentPoint.position.y;
		}

		public PandaTrailNode getNodeFromIDInChapter(int nodeID)
		{
			foreach (PandaTrailNode node in chapterNodes)
			{
				if (node.getNodeID() == nodeID)
				{
					return node;
				}
			}
			return null;
		}

		public int getHighestNodeID()
		{
			int highest = -1;
			foreach (PandaTrailNode node in chapterNodes)
			{
				highest = Mathf.Max(highest, node.getNodeID());
			}
			return highest;
		}
	}
}
