namespace MelriRia
{
	/// <summary>
	/// The part of the raccoon hood result data that belongs to one of its experiences (the hammer
	/// gives its first and last spin); the displayer casts it to the experience's own class.
	/// </summary>
	public interface IRaccoonHoodExperienceResultData
	{
	}
}
