namespace MelriRia
{
	/// <summary>
	/// Data handed to a stage when it opens (a gift, a reward, a race or a challenge).
	/// </summary>
	public interface IStageData
	{
		eStageDataType getStageDataType();
	}
}
