using System;

namespace MelriRia
{
	/// <summary>
	/// One node of a trail chapter: its id within the chapter, its kind, the challenge it plays and
	/// the challenges that must be done before it unlocks (ids without the "challenge_" prefix).
	/// A value type, so a stage looked up by id comes back as a nullable copy.
	/// </summary>
	[Serializable]
	public struct PandaStageInChapterData
	{
		public int nodeID;
		public ePandaTrailNodeType nodeType;
		public int associatedChallengeID;
		public int[] challengeRequirementID;
	}
}
