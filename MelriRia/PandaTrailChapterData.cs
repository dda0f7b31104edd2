using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A trail chapter: its id (which is also its index in the trail), its stages and the prefab
	/// that draws it.
	/// </summary>
	[Serializable]
	public class PandaTrailChapterData
	{
		public int chapterID;
		public GameObject chapterPrefab;
		public PandaStageInChapterData[] chapterStages = new PandaStageInChapterData[0];
	}
}
