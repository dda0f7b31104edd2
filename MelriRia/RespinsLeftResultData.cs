namespace MelriRia
{
	/// <summary>
	/// What a respins-left indication animator is given to show how many respins remain.
	/// Nothing fills or reads it beyond passing it to the animator.
	/// </summary>
	public class RespinsLeftResultData
	{
	}
}
