namespace MelriRia
{
	/// <summary>
	/// What a challenge pays; coins are the only reward, as on the challenge component.
	/// </summary>
	public enum eChallengeRewardType
	{
		COINS,
	}
}
