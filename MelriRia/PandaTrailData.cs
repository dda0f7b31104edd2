using System;

namespace MelriRia
{
	/// <summary>
	/// The whole trail: its chapters in order (a chapter's id is its index) and its challenges in
	/// the order they are played.
	/// </summary>
	[Serializable]
	public class PandaTrailData
	{
		public PandaTrailChapterData[] chapters = new PandaTrailChapterData[0];
		public PandaTrailChallengesData[] challenges = new PandaTrailChallengesData[0];

		/// <summary>
		/// The stage that plays the challenge with this id ("challenge_" and a number), or null.
		/// </summary>
		public PandaStageInChapterData? getStageByID(string challengeID)
		{
			foreach (PandaTrailChapterData chapter in chapters)
			{
				foreach (PandaStageInChapterData stage in chapter.chapterStages)
				{
					if ((PandaTrailManager.CHALLENGE_PREFIX + stage.associatedChallengeID).Equals(challengeID))
					{
						return stage;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The chapter holding the stage (matched by its challenge), or null.
		/// </summary>
		public PandaTrailChapterData getChapterForStage(PandaStageInChapterData stage)
		{
			foreach (PandaTrailChapterData chapter in chapters)
			{
				foreach (PandaStageInChapterData chapterStage in chapter.chapterStages)
				{
					if (chapterStage.nodeID == stage.nodeID && chapterStage.associatedChallengeID == stage.associatedChallengeID)
					{
						return chapter;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The challenge played just before the one with this id, or null for the first one or an
		/// unknown id.
		/// </summary>
		public PandaTrailChallengesData getPreviousChallengeByID(string challengeID)
		{
			for (int i = 1; i < challenges.Length; i++)
			{
				if (challenges[i].id.Equals(challengeID))
				{
					return challenges[i - 1];
				}
			}
			return null;
		}
	}
}
