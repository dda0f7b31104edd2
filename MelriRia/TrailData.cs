using System;

namespace MelriRia
{
	/// <summary>
	/// The player's own progress on the trails, kept on the device: the score accumulated in each
	/// challenge of a trail, which trail nodes are unlocked, and whether the first-time experience
	/// of a trail and of its machines was seen. Every value is keyed by the trail's id (the lobby
	/// tag), so two trails keep apart the progress of challenges with the same id.
	/// </summary>
	public class TrailData
	{
		private const string CHALLENGE_SCORE_KEY = "trailChallengeScore";
		private const string NODE_UNLOCKED_KEY = "trailNodeUnlocked";
		private const string FIRST_TIME_TRAIL_SEEN_KEY = "trailFirstTimeExpSeen";
		private const string FIRST_TIME_MACHINE_SEEN_KEY = "trailFirstTimeExpMachineSeen";

		private static string challengeKey(string challengeID, string trailID)
		{
			return string.Format("{0}_{1}_{2}", CHALLENGE_SCORE_KEY, trailID, challengeID);
		}

		private static string nodeKey(string trailID, int chapterID, int nodeID)
		{
			return string.Format("{0}_{1}_{2}_{3}", NODE_UNLOCKED_KEY, trailID, chapterID, nodeID);
		}

		/// <summary>
		/// A fresh data pack holding the stored score of the challenge; 0 when nothing was stored.
		/// </summary>
		public PandaChallengeDataPack getTrailChallengeData(string challengeID, string trailID)
		{
			PandaChallengeDataPack dataPack = new PandaChallengeDataPack();
			dataPack.accumulated = PlayerPreferencesWriter.GetInt(challengeKey(challengeID, trailID));
			return dataPack;
		}

		/// <summary>
		/// Replaces the stored score (it is not added to it) and saves at once.
		/// </summary>
		public void setTrailChallengeAccumulatedScore(string challengeID, string trailID, int score)
		{
			PlayerPreferencesWriter.SetInt(challengeKey(challengeID, trailID), score);
			PlayerPreferencesWriter.Save();
		}

		public bool getIsTrailNodeUnlocked(string trailID, int chapterID, int nodeID)
		{
			return PlayerPreferencesWriter.GetBool(nodeKey(trailID, chapterID, nodeID));
		}

		public void setIsTrailNodeUnlocked(string trailID, int chapterID, int nodeID, bool isUnlocked)
		{
			PlayerPreferencesWriter.SetBool(nodeKey(trailID, chapterID, nodeID), isUnlocked);
			PlayerPreferencesWriter.Save();
		}

		public bool didPlayerSeeFirstTimeExpTrail(string trailID)
		{
			return PlayerPreferencesWriter.GetBool(FIRST_TIME_TRAIL_SEEN_KEY, trailID);
		}

		public void setFirstTimeExpTrailSeen(string trailID)
		{
			PlayerPreferencesWriter.SetBool(FIRST_TIME_TRAIL_SEEN_KEY, true, trailID);
			PlayerPreferencesWriter.Save();
		}

		public void setFirstTimeExpMachineSeen(string trailID)
		{
			PlayerPreferencesWriter.SetBool(FIRST_TIME_MACHINE_SEEN_KEY, true, trailID);
			PlayerPreferencesWriter.Save();
		}

		/// <summary>
		/// Sends the local score of a challenge to the server, which keeps the higher of its own and
		/// this one; the answer is only logged.
		/// </summary>
		public static void sendUpdatePlayerChallengeDataToServer(IPlayer player, string challengeID, string trailID, int score)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.addField("action", Reporter.UPDATE_CHALLENGE_PROGRESSION);
			request.addField("challenge_id", challengeID);
			request.addField("trail_id", trailID);
			request.addField("score", score);
			request.sendRequest("trailplayerinformation.php", (ServerResponse response) =>
			{
				LogManager.sharedManager.Log("trailplayerinformation:" + response.text);
			});
		}
	}
}
