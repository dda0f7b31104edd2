/*
 * Per-cell record of a Tornado shuffle. It holds the symbol the previous grid had at this position
 * and the item this grid generated there before it was overwritten. It also records whether the
 * reels stop and whether the shuffle runs. The placeholder added on the trigger spin has id 0 and
 * empty strings, and swappingSymbol and symbol start null.
 */
using UnityEngine;

namespace MelriRia {
	public class TornadoSlotsSymbolData : ISideExperienceSymbolData{
		public int originalSymbolIdentifier;
		public string originalItemIdentifier;
		public string newItemIdentifier;
		public bool shouldStopReelsMovement;
		public bool shouldRunSymbolShuffleExperience;
		public GameObject swappingSymbol;
		public Symbol symbol;
		
		public TornadoSlotsSymbolData (int originalSymbolIdentifier, string originalItemIdentifier, string newItemIdentifier, bool shouldStopReelsMovement, bool shouldRunSymbolShuffleExperience) {
			this.originalItemIdentifier = originalItemIdentifier;
			this.originalSymbolIdentifier = originalSymbolIdentifier;
			this.shouldStopReelsMovement = shouldStopReelsMovement;
			this.shouldRunSymbolShuffleExperience = shouldRunSymbolShuffleExperience;
			this.newItemIdentifier = newItemIdentifier;
		}

		#region ISideExperienceSymbolData implementation

		public SideExperienceDataType type {
			get {return SideExperienceDataType.TORNADO_EXPERIENCE_DATA;}
		}
		#endregion
	}
}
