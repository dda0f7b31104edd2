namespace MelriRia
{
	/// <summary>
	/// Kind of data handed to a stage when it opens.
	/// </summary>
	public enum eStageDataType
	{
		USER_GIFT,
		FACEBOOK_REWARD,
		RACE_DATA,
		CHALLENGE,
		CHALLENGE_RESPONSE,
		TIMED_CHALLENGE_DATA,
	}
}
