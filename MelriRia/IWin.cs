using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// One win the machine shows after a spin: its kind, its amount, and the side experience data that
	/// goes with it.
	/// </summary>
	public interface IWin
	{
		WIN_TYPE getWinType();
		long getWinAmount();
		List<ISideExperienceResultData> SideExperienceResultData { get; set; }
	}
}
