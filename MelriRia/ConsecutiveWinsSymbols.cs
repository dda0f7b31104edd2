using System;

namespace MelriRia
{
	/// <summary>
	/// One symbol of the consecutive wins experience; its wild animation prefab is named
	/// symbol + "_wildAnimation".
	/// </summary>
	[Serializable]
	public class ConsecutiveWinsSymbols
	{
		public OddsData.SYMBOLS symbol;
	}
}
