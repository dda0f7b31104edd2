/*
 * Marker added to each collected symbol, tagged REWARD_FROM_SYMBOL. Its symbol and reel start
 * null, and nothing here sets them.
 */
using UnityEngine;
using SimpleJSON;
 
namespace MelriRia {
	public class RewardFromSymbolSideExperienceSymbolData : ISideExperienceSymbolData
	{
		#region ISideExperienceSymbolData implementation
		
		public RewardFromSymbolSideExperienceSymbolData ()
		{}

		public Symbol symbol { get; set; }
		
		public Reel reel { get; set; }
		
		public SideExperienceDataType type
		{
			get
			{
				return SideExperienceDataType.REWARD_FROM_SYMBOL;
			}
		}
		
		
		#endregion
	}
}
