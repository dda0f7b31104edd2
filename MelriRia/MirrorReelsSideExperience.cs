namespace MelriRia
{
	/// <summary>
	/// Mirror reels: the last two reels mirror the first two (reel 3 shows reel 1 and reel 4 shows
	/// reel 0, as the reel system draws them), so the drawn grid is mirrored the same way before its
	/// win is calculated.
	/// </summary>
	public class MirrorReelsSideExperience : SideExperienceHooks
	{
		public MirrorReelsSideExperience(MachineSettings machineSettings, SpinResultsCalcualtor calculator)
		{
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			ResultSymbolData[][] symbols = resultSet.actualSymbols;
			if (symbols.Length < 5)
			{
				return;
			}
			mirror(symbols[1], symbols[3]);
			mirror(symbols[0], symbols[4]);
		}

		private static void mirror(ResultSymbolData[] source, ResultSymbolData[] target)
		{
			for (int row = 0; row < source.Length && row < target.Length; row++)
			{
				target[row].setSymbolDimensions(source[row]);
			}
		}
	}
}
