/*
 * Static lookup tables, keyed by exact machine tag strings, that give slot machines their reel
 * symbol lists, integer weight arrays and a few yes/no behaviour flags. getReelItems fixes the
 * symbol order for a machine, and the arrays from getReelWeights and getReelWeightsForVariable
 * have as many entries as that list. getVariableWeightStrings names the symbols that
 * getReelWeightsForVariable accepts. Tags that no branch matches get null, or false for the flags,
 * except ShouldResetReelAfterSpin, which defaults to true. Every call builds a new array or list,
 * so callers can change what they get back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public partial class ConstantReelsDefinitions
{
	/**
	 * @return An array of strings representing the reel items for the specified machine.
	 */
	public static string[] getReelItems(string machineTag)
	{
		// Tags are matched exactly and case-sensitively, so a tag in another case gets null like
		// any tag not listed here.
		switch (machineTag)
		{
			case "luckyleprechaunwonderlandslots":
			case "luckyleprechaunbonanzaslots":
			case "luckyleprechauncasinoslots":
			case "luckyleprechaunslots":
			case "luckyleprechaunvegasslots":
				// Ten plain symbols with no WILD or SCATTER entry, so weight arrays for these tags
				// need ten entries.
				return new string[]{"NORMAL_1", "NORMAL_2", "NORMAL_3", "NORMAL_4", "NORMAL_5", "NORMAL_6", "NORMAL_7", "NORMAL_8", "NORMAL_9", "NORMAL_10"};
			case "mightyzeusbonanzaslots":
			case "mightyzeuscasinoslots":
			case "mightyzeuscleopatraslots":
			case "mightyzeusslots":
			case "purplemagicslots":
			case "mightyzeusblitzslots":
			case "mightyzeusvegasslots":
				// Eleven symbols, with WILD at index 9 and SCATTER at index 10; the weight arrays
				// below use the same positions.
				return new string[]{"NORMAL_1", "NORMAL_2", "NORMAL_3", "NORMAL_4", "NORMAL_5", "NORMAL_6", "NORMAL_7", "NORMAL_8", "NORMAL_9", "WILD", "SCATTER"};
		}
		return null;
	}

	/**
	 * @return An array of ints representing the reel weights for the specified machine.
	 */
	public static int[ ] getReelWeights (string machineTag, bool isFreeSpins)
	{
		switch (machineTag)
		{
			case "luckyleprechaunwonderlandslots":
			case "luckyleprechaunbonanzaslots":
			case "luckyleprechauncasinoslots":
			case "luckyleprechaunslots":
			case "luckyleprechaunvegasslots":
				// isFreeSpins is ignored for these tags, so base and free spins share this
				// ten-entry array.
				return new int[]{3, 5, 4, 4, 4, 5, 6, 6, 6, 2};
			case "mightyzeusbonanzaslots":
			case "mightyzeuscasinoslots":
			case "mightyzeuscleopatraslots":
			case "mightyzeusslots":
			case "purplemagicslots":
			case "mightyzeusblitzslots":
			case "mightyzeusvegasslots":
			{
				if (isFreeSpins)
				{
					// Only the first four entries are nonzero and they are equal, so each takes 25
					// of a total of 100; WILD and SCATTER get weight 0 in free spins.
					return new int [] {25, 25, 25, 25, 0, 0, 0, 0, 0, 0, 0};
				}
				else
				{
					// These entries sum to 10000, so the 18 at index 9 (WILD in the item order) is
					// 0.18% of the total if the weights are read as relative shares.
					return new int [] {1336, 1151, 802, 1664, 1682, 1082, 1230, 460, 96, 18, 479};
				}
			}
		}
		// No branch matched, so unknown tags give null whatever isFreeSpins is.
		return null;
	}

	// Check if that machine is one of those with Free Spins specific reels.
	public static bool hasFreeSpinsReel (string machineTag)
	{
		// Each group below is an exact equality test; a tag that matches none of them falls
		// through to false.
		if (machineTag == "treasuresofpersiaslots" ||
			machineTag == "treasuresofpersiacleopatraslots" ||
			machineTag == "treasuresofpersiavegasslots")
		{
			return true;
		}
		
		// Stamp It
		if (machineTag == "stampitslots")
		{
			return true;
		}

		// Wild Lion
		if (machineTag == "wildlionslots" ||
			machineTag == "wildlioncleopatraslots" ||
			machineTag == "wildlionblitzslots" ||
			machineTag == "wildlionvegasslots")
		{
			return true;
		}
		
		// Mustang Millions
		if (machineTag == "mustangmillionsslots" ||
			machineTag == "mustangmillionscleopatraslots" ||
			machineTag == "mustangmillionsvegasslots")
		{
			return true;
		}
		
		// Jade Dragon
		if (machineTag == "jadedragonslots" ||
			machineTag == "jadedragonvegasslots")
		{
			return true;
		}

		// Pharaoh Treasure
		if (machineTag == "pharaohslots" ||
			machineTag == "pharaohcleopatraslots" ||
			machineTag == "pharaohpandaslots" ||
			machineTag == "pharaohwonderlandslots")
		{
			return true;
		}

		// Inca Gold
		if (machineTag == "incanslots" ||
			machineTag == "incanvegasslots" ||
			machineTag == "incancleopatraslots")
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns the weight row for one symbol on one reel, for the seven tags listed below. Each row
	/// has eleven entries in getReelItems order, with a final 0 for SCATTER. Null comes back when
	/// the tag, the symbol or the reel number is not listed.
	/// </summary>
	public static int[] getReelWeightsForVariable(string machineTag, string symbol, int reelNum)
	{
		switch (machineTag)
		{
			case "mightyzeusbonanzaslots":
			case "mightyzeuscasinoslots":
			case "mightyzeuscleopatraslots":
			case "mightyzeusslots":
			case "purplemagicslots":
			case "mightyzeusblitzslots":
			case "mightyzeusvegasslots":
				// A null symbol skips the lookup and ends with the null return at the end.
				if (symbol != null)
				{
					switch (symbol)
					{
						case "SCATTER":
							// SCATTER has rows only for reels 0 and 4; reels 1 to 3 break out and
							// get null.
							switch (reelNum)
							{
								case 0:
									return new []{193, 189, 180, 40, 10, 11, 9, 11, 10, 347, 0};
								case 4:
									return new[]{226, 216, 213, 10, 10, 10, 10, 11, 10, 284, 0};
							}
							// Each break leaves the symbol switch, then the outer break, and ends
							// at the final return null.
							break;
						case "WILD":
							switch (reelNum)
							{
								case 0:
									return new []{9, 14, 22, 17, 17, 17, 485, 381, 8, 30, 0};
								case 1:
									return new []{17, 31, 9, 26, 12, 16, 457, 375, 30, 27, 0};
								case 2:
									// This row sums to 1000, and 950 of it sits at index 9, the
									// WILD position, so on reel 2 a WILD mostly stays WILD.
									return new []{7, 3, 7, 6, 6, 6, 6, 4, 5, 950, 0};
								case 3:
									return new []{7, 7, 7, 7, 8, 6, 6, 6, 6, 940, 0};
								case 4:
									return new []{2, 2, 5, 6, 2, 6, 2, 2, 3, 970, 0};
							} 
							break;
						case "NORMAL_1":
							switch (reelNum)
							{
								case 0:
									// Rows like this one sum to 1000 (970 + 5 + 3 + 3 + 3 + 2 + 2
									// + 3 + 2 + 7), so the diagonal entry gives the share for
									// keeping the same symbol.
									return new []{970, 5, 3, 3, 3, 2, 2, 3, 2, 7, 0};
								case 1:
									return new []{970, 5, 3, 3, 3, 2, 2, 3, 2, 7, 0};
								case 2:
									return new []{970, 3, 3, 3, 2, 3, 3, 3, 3, 7, 0};
								case 3:
									// Unlike reels 0 to 2, reel 3 splits weight evenly between
									// index 0 and index 8 (260 each).
									return new []{260, 73, 73, 73, 73, 73, 73, 12, 260, 30, 0};
								case 4:
									return new []{170, 182, 50, 64, 9, 102, 103, 147, 146, 27, 0};
							}
							break;
						case "NORMAL_2":
							switch (reelNum)
							{
								case 0:
									return new []{3, 980, 3, 2, 1, 2, 1, 2, 2, 4, 0};
								case 1:
									return new []{3, 950, 2, 1, 1, 34, 2, 1, 2, 4, 0};
								case 2:
									return new []{54, 300, 98, 17, 193, 9, 98, 67, 141, 23, 0};
								case 3:
									return new []{6, 960, 12, 13, 1, 1, 1, 1, 1, 4, 0};
								case 4:
									return new []{152, 110, 175, 132, 179, 10, 62, 61, 92, 27, 0};
							}
							break;
						case "NORMAL_3":
							switch (reelNum)
							{
								case 0:
									return new []{8, 8, 800, 8, 8, 8, 111, 8, 19, 22, 0};
								case 1:
									return new []{12, 152, 250, 146, 11, 68, 152, 150, 27, 32, 0};
								case 2:
									return new []{5, 4, 950, 4, 5, 5, 5, 5, 5, 12, 0};
								case 3:
									return new []{40, 77, 770, 48, 8, 8, 8, 8, 8, 25, 0};
								case 4:
									return new []{47, 149, 600, 107, 12, 13, 13, 13, 11, 35, 0};
							}
							break;
						case "NORMAL_4":
							switch (reelNum)
							{
								case 0:
									return new []{8, 36, 8, 890, 8, 7, 7, 7, 7, 22, 0};
								case 1:
									return new []{42, 7, 70, 700, 44, 24, 6, 44, 43, 20, 0};
								case 2:
									return new []{9, 59, 8, 850, 10, 10, 10, 9, 9, 26, 0};
								case 3:
									return new []{8, 7, 7, 850, 8, 8, 55, 30, 7, 20, 0};
								case 4:
									return new []{126, 91, 93, 100, 93, 146, 90, 91, 128, 42, 0};
							}
							break;
						case "NORMAL_5":
							switch (reelNum)
							{
								case 0:
									return new []{7, 9, 8, 8, 820, 57, 8, 8, 53, 22, 0};
								case 1:
									return new []{8, 8, 8, 60, 720, 57, 9, 56, 52, 22, 0};
								case 2:
									return new []{20, 146, 140, 24, 150, 20, 146, 150, 146, 58, 0};
								case 3:
									return new []{7, 16, 15, 15, 820, 28, 50, 9, 17, 23, 0};
								case 4:
									return new []{62, 63, 18, 60, 650, 34, 15, 64, 9, 25, 0};
							}
							break;
						case "NORMAL_6":
							switch (reelNum)
							{
								case 0:
									return new []{20, 194, 188, 18, 195, 100, 20, 20, 195, 50, 0};
								case 1:
									return new []{2, 22, 22, 2, 22, 900, 2, 2, 20, 6, 0};
								case 2:
									return new []{4, 47, 5, 4, 4, 900, 13, 5, 5, 13, 0};
								case 3:
									return new []{5, 12, 14, 12, 22, 900, 13, 4, 5, 13, 0};
								case 4:
									return new []{38, 5, 14, 5, 6, 900, 6, 5, 5, 16, 0};
							}
							break;
						case "NORMAL_7":
							switch (reelNum)
							{
								case 0:
									return new []{5, 5, 5, 6, 52, 6, 800, 51, 50, 20, 0};
								case 1:
									return new []{17, 138, 135, 135, 138, 137, 100, 15, 135, 50, 0};
								case 2:
									return new []{7, 67, 7, 7, 7, 7, 800, 70, 7, 21, 0};
								case 3:
									return new []{15, 15, 15, 15, 15, 3, 900, 3, 3, 16, 0};
								case 4:
									return new []{9, 9, 9, 9, 9, 9, 900, 10, 10, 26, 0};
							}
							break;
						case "NORMAL_8":
							switch (reelNum)
							{
								case 0:
									return new []{7, 7, 6, 7, 6, 6, 6, 800, 136, 19, 0};
								case 1:
									return new []{18, 18, 166, 18, 376, 18, 18, 300, 18, 50, 0};
								case 2:
									return new []{7, 135, 7, 7, 6, 6, 7, 800, 6, 19, 0};
								case 3:
									return new []{6, 86, 6, 6, 6, 6, 6, 850, 8, 20, 0};
								case 4:
									return new []{9, 7, 10, 9, 8, 9, 10, 900, 9, 29, 0};
							}
							break;
						case "NORMAL_9":
							switch (reelNum)
							{
								case 0:
									return new []{10, 9, 13, 8, 12, 10, 10, 9, 890, 29, 0};
								case 1:
									return new []{9, 10, 10, 10, 10, 9, 9, 9, 900, 24, 0};
								case 2:
									return new []{10, 9, 9, 9, 9, 10, 10, 10, 900, 24, 0};
								case 3:
									return new []{10, 10, 10, 10, 10, 11, 10, 11, 890, 28, 0};
								case 4:
									return new []{10, 9, 9, 11, 11, 9, 10, 13, 890, 28, 0};
							}
							break;
					}
				}
				break;
		}
		return null;
	}

	/// <summary>
	/// The seven tags here are the ones that have rows in getReelWeightsForVariable and the two-way
	/// split in getReelWeights.
	/// </summary>
	public static bool machineHasConstantVariableInFreeSpins (string machineTag)
	{
		switch (machineTag)
		{
			case "mightyzeusbonanzaslots":
			case "mightyzeuscasinoslots":
			case "mightyzeuscleopatraslots":
			case "mightyzeusslots":
			case "purplemagicslots":
			case "mightyzeusblitzslots":
			case "mightyzeusvegasslots":
				return true;
		}
		return false;
	}

	public static bool ShouldResetReelAfterSpin (string machineTag)
	{
		// The substring test runs before the switch, so any tag containing "thundercat" or
		// "threedragon" returns false here, even if it is not listed below. A null tag throws,
		// since Contains is called on it.
		if (machineTag.Contains("thundercat") || machineTag.Contains("threedragon"))
		{
			return false;
		}
		switch (machineTag)
		{
			// NO RESET FOR THESE SLOTS
			case "phoenixsynergycleopatraslots":
			// Tags in this group reach the switch and return false by exact match.
			case "phoenixsynergyslots":
			case "phoenixsynergyblitzslots":
			case "phoenixsynergypandaslots":

			case "threedragonbonanzaslots":
			case "threedragoncasinoslots":
			case "threedragoncleopatraslots":
			case "threedragonslots":
			case "threedragonblitzslots":
			case "threedragonvegasslots":
			case "thundercatslots":
			case "thundercatslots_feature1":
			case "thundercatslots_feature2":
			case "thundercatslots_feature3":
			case "thundercatslots_feature4":
			case "thundercatslots_feature5":
			case "thundercatslots_feature6":
			case "thundercatslots_feature7":
			case "thundercatslots_feature8":
			case "thundercatslots_feature9":
				return false;
		}
		// Any tag not caught above resets, including tags that none of the other tables know.
		return true;
	}

	/// <summary>
	/// Lists the symbol strings that getReelWeightsForVariable has cases for, with SCATTER and WILD
	/// first. This order differs from the getReelItems order, so a position in this list is not a
	/// weight array index.
	/// </summary>
	public static List<string> getVariableWeightStrings(string machineTag)
	{
		switch (machineTag)
		{
			case "mightyzeusbonanzaslots":
			case "mightyzeuscasinoslots":
			case "mightyzeuscleopatraslots":
			case "mightyzeusslots":
			case "mightyzeusblitzslots":
			case "mightyzeusvegasslots":
			case "purplemagicslots":
				return new List<string>() { "SCATTER", "WILD", "NORMAL_1", "NORMAL_2", "NORMAL_3", "NORMAL_4", "NORMAL_5", "NORMAL_6", "NORMAL_7", "NORMAL_8", "NORMAL_9" };
		}
		// Tags without variable weights get null, not an empty list, so callers must check before
		// they iterate.
		return null;
	}
}
