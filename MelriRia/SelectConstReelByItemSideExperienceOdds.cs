/*
 * Holds the item collection settings read from the machine's selectConstReelValues: thresholds,
 * reel tags, collectible names and end-of-free-spin wild names. Consumers pair the arrays by
 * index, so threshold i goes with reel tag i and wild name i. Parse, SetOddsToDebug and
 * ResetOddsToOriginal do nothing, so the configured values always stay in effect.
 */
using System.Collections.Generic;

namespace MelriRia {
	class SelectConstReelByItemSideExperienceOdds: ISideExperienceOdds, ISideExperienceOddsDebug {

		public int[] thresholdsToChangeReelTag;
		public string[] reelTags;
		public string[] itemsToCollectNames;
		public string[] ItemsToAnimateEndOfFreeSpinNames;



		Dictionary<int, string> defaultItemCountToReelTagDictionary;
		string[] defaultItemsToCollectNames;
		int[] defaultThresholdsToChangeReelTag;
		string[] defaultReelTags;
		string[] defaultItemsToAnimateEndOfFreeSpinNames;

		public SelectConstReelByItemSideExperienceOdds(MachineSettings machineSettings) {
			defaultThresholdsToChangeReelTag = machineSettings.data.sideExperiencesConfiguration.selectConstReelValues.ThresholdsToChangeReelTag;
			defaultReelTags = machineSettings.data.sideExperiencesConfiguration.selectConstReelValues.ReelTags;
			defaultItemsToCollectNames = machineSettings.data.sideExperiencesConfiguration.selectConstReelValues.ItemsToCollectNames;
			defaultItemsToAnimateEndOfFreeSpinNames = machineSettings.data.sideExperiencesConfiguration.selectConstReelValues.ItemsToAnimateEndOfFreeSpinNames;


			LoadDefaultOdds ();

		}

		private void LoadDefaultOdds ()
		{
			// Assigns array references, so each public field and its default counterpart refer to
			// the same array.
			thresholdsToChangeReelTag = defaultThresholdsToChangeReelTag;
			reelTags = defaultReelTags;
			itemsToCollectNames = defaultItemsToCollectNames;
			ItemsToAnimateEndOfFreeSpinNames = defaultItemsToAnimateEndOfFreeSpinNames;
            
		}
		public void Parse (JSONObject jsonObject)
		{

		}

		public string getOddsUniqueName ()
		{
			return SideExperienceDataType.SELECT_CONST_REEL.ToString ();
		}

		public SideExperienceDataType getDataType ()
		{
			return SideExperienceDataType.SELECT_CONST_REEL;
		}

		public string getOddsIdentifier ()
		{
			return null;
		}

		public void SetOddsToDebug ()
		{
		}

		public void ResetOddsToOriginal ()
		{
		}
	}
}
