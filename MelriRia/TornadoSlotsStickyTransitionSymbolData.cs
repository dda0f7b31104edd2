/*
 * Marker placed on each NORMAL_1 that is renamed to NORMAL_1_STICKY. It starts opted into the
 * sticky transition, symbol starts null, and its type is TORNADO_STICKY_DATA.
 */
namespace MelriRia {
	
	public class TornadoSlotsStickyTransitionSymbolData : ISideExperienceSymbolData {
		
		public bool shouldParticipateInStickyTransition;
		public Symbol symbol;
		
		public TornadoSlotsStickyTransitionSymbolData () {
			this.shouldParticipateInStickyTransition = true;
		}
		
		#region ISideExperienceSymbolData implementation

		public SideExperienceDataType type {
			get { return SideExperienceDataType.TORNADO_STICKY_DATA;}
		}
		#endregion
	}
}
