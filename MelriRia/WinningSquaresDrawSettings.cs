using System;

namespace MelriRia
{
	/// <summary>
	/// Winning squares drawn with a fixed width (in world units) instead of the symbol's bounds.
	/// </summary>
	[Serializable]
	public class WinningSquaresDrawSettings
	{
		public bool drawWinningSquaresByAbsuloteSize;
		public float width;
	}
}
