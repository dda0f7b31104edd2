/*
 * Holds the two puzzle tuning values: the range for the piece roll and the multiplier applied to
 * accumulated bets. Both start from built-in defaults and can be replaced by Parse from a JSON
 * object whose type field matches the puzzle data type name.
 */
using UnityEngine;

namespace MelriRia
{
	public class PuzzleSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
	{
		private int originalChanceToGetPiece;
		private float originalTotalBetModifier;

	    private int chanceToGetPieceValue;
	    public int chanceToGetPiece { 
	        get{ return chanceToGetPieceValue; }
	        private set{ chanceToGetPieceValue = value; }
	    }

	    private float totalBetModifierValue;
	    public float totalBetModifier {
	        get{ return totalBetModifierValue; }
	        private set{ totalBetModifierValue = value; }
	    }

		public PuzzleSideExperienceOdds()
		{
			LoadDefaultOdds();
		}

		private void LoadDefaultOdds()
		{
			// A value of 10 gives roughly one piece per ten spins, and 0.01 pays 1% of the
			// accumulated bets.
			this.chanceToGetPiece = 10;
			this.totalBetModifier = 0.01f;
		}

		/// <summary>
		/// Parses the JSON Object and overrides any default odds.
		/// </summary>
		public void Parse(JSONObject jsonObject)
		{
			bool successfulParse = true;

			// If the type field is missing or different, nothing changes and no error is logged.
			if (jsonObject.hasFieldOfType("type", JSONObject.Type.STRING) 
	            && string.Equals(jsonObject.GetField("type").str, getOddsUniqueName ()) )
			{
				if (jsonObject.hasFieldOfType("chanceToGetPiece", JSONObject.Type.NUMBER))
				{
					// Casting the number to int drops any fractional part.
					this.chanceToGetPiece = (int)jsonObject.GetField("chanceToGetPiece").n;
				}
				else
				{
					successfulParse = false;
				}

				if (jsonObject.hasFieldOfType("totalBetModifier", JSONObject.Type.NUMBER))
				{
					this.totalBetModifier = jsonObject.GetField("totalBetModifier").f;
				}
				else
				{
					successfulParse = false;
				}
			}

			// If either field is missing, both values fall back to their defaults, even when the
			// other field parsed.
			if (!successfulParse)
			{
				LogManager.sharedManager.LogError("Could Not Parse Puzzle Odds!");
				LoadDefaultOdds();
			}

			// Copies the values in force after parsing or falling back.
			this.originalChanceToGetPiece = this.chanceToGetPiece;
			this.originalTotalBetModifier = this.totalBetModifier;
		}

		// implement ISideExperienceOdds
	    public string getOddsUniqueName()
		{
	        return SideExperienceDataType.PUZZLE_EXPERIENCE.ToString();
		}
	    public SideExperienceDataType getDataType()
	    {
	        return SideExperienceDataType.PUZZLE_EXPERIENCE;
	    }
	    public string getOddsIdentifier()
	    {
	        return null;
	    }
	}
}
