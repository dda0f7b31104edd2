/*
 * Holds the quick-hit jackpot values for jackpots 3 to 9 as public fields shared across machines.
 * It moves them to and from PlayerPreferencesWriter under keys formed from an entry tag, an
 * underscore and a machine tag. initQuickHitJackpots fills the fields from a machine's
 * configuration, load then raises each one to its stored value when that is larger, and save
 * writes all seven and flushes. Because the fields carry no machine tag, they describe whichever
 * machine was last initialised or loaded, so save calls have to use that same machine.
 */
using UnityEngine;

using MelriRia;

namespace MelriRia
{	
    public class QuickHitJackpotPersistentData : MonoBehaviour
    {
        public static readonly string QUICK_HIT_JACKPOT_4_ENTRY_TAG = "quickHitJackpotFour";
        public static readonly string QUICK_HIT_JACKPOT_5_ENTRY_TAG = "quickHitJackpotFive";
        public static readonly string QUICK_HIT_JACKPOT_6_ENTRY_TAG = "quickHitJackpotSix";
        public static readonly string QUICK_HIT_JACKPOT_7_ENTRY_TAG = "quickHitJackpotSeven";
        public static readonly string QUICK_HIT_JACKPOT_8_ENTRY_TAG = "quickHitJackpotEight";
        public static readonly string QUICK_HIT_JACKPOT_9_ENTRY_TAG = "quickHitJackpotNine";
		public static readonly string QUICK_HIT_JACKPOT_3_ENTRY_TAG = "quickHitJackpotThree";
			
		/// <summary>
		/// Fields start at 0 and keep their values across machines until init or load overwrites
		/// them.
		/// </summary>
		public long quickHitJackpotThree;
        public long quickHitJackpotFour;
        public long quickHitJackpotFive;
        public long quickHitJackpotSix;
        public long quickHitJackpotSeven;
        public long quickHitJackpotEight;
        public long quickHitJackpotNine;
        
        /// <summary>
        /// Writes all seven keys every time, including unchanged ones, then flushes at once instead
        /// of waiting for a dirty flag.
        /// </summary>
        public void save(string MachineTag)
        {
            string machineTag = "_" + MachineTag;
			PlayerPreferencesWriter.SetLong(QUICK_HIT_JACKPOT_3_ENTRY_TAG + machineTag, quickHitJackpotThree);
			PlayerPreferencesWriter.SetLong(QUICK_HIT_JACKPOT_4_ENTRY_TAG + machineTag, quickHitJackpotFour);
            PlayerPreferencesWriter.SetLong(QUICK_HIT_JACKPOT_5_ENTRY_TAG + machineTag, quickHitJackpotFive);
            PlayerPreferencesWriter.SetLong(QUICK_HIT_JACKPOT_6_ENTRY_TAG + machineTag, quickHitJackpotSix);
            PlayerPreferencesWriter.SetLong(QUICK_HIT_JACKPOT_7_ENTRY_TAG + machineTag, quickHitJackpotSeven);
            PlayerPreferencesWriter.SetLong(QUICK_HIT_JACKPOT_8_ENTRY_TAG + machineTag, quickHitJackpotEight);
            PlayerPreferencesWriter.SetLong(QUICK_HIT_JACKPOT_9_ENTRY_TAG + machineTag, quickHitJackpotNine);

            PlayerPreferencesWriter.Save();
        }
        
        /// <summary>
        /// For each jackpot with a stored key, keeps the larger of the stored and in-memory values;
        /// a missing key leaves its field untouched. Example: configured 5000 and stored 4200 keeps
        /// 5000, while stored 6100 replaces it. A stored value therefore never lowers a field in
        /// this method.
        /// </summary>
        public void load(string MachineTag)
        {
            string machineTag = "_" + MachineTag;
			if (PlayerPreferencesWriter.HasKey(QUICK_HIT_JACKPOT_3_ENTRY_TAG + machineTag))
			{
				var val = PlayerPreferencesWriter.GetLong(QUICK_HIT_JACKPOT_3_ENTRY_TAG + machineTag);
				if (val < quickHitJackpotThree)
				{
					val = quickHitJackpotThree;
				}
				quickHitJackpotThree = val;
			}
			if (PlayerPreferencesWriter.HasKey(QUICK_HIT_JACKPOT_4_ENTRY_TAG + machineTag))
            {
                var val = PlayerPreferencesWriter.GetLong(QUICK_HIT_JACKPOT_4_ENTRY_TAG + machineTag);
				if (val < quickHitJackpotFour)
                {
					val = quickHitJackpotFour;
                }
				quickHitJackpotFour = val;
            }
            if (PlayerPreferencesWriter.HasKey(QUICK_HIT_JACKPOT_5_ENTRY_TAG + machineTag))
            {
                var val = PlayerPreferencesWriter.GetLong(QUICK_HIT_JACKPOT_5_ENTRY_TAG + machineTag);
				if (val < quickHitJackpotFive)
                {
					val = quickHitJackpotFive;
                }
				quickHitJackpotFive = val;
            }
            if (PlayerPreferencesWriter.HasKey(QUICK_HIT_JACKPOT_6_ENTRY_TAG + machineTag))
			{
                var val = PlayerPreferencesWriter.GetLong(QUICK_HIT_JACKPOT_6_ENTRY_TAG + machineTag);
				if (val < quickHitJackpotSix)
				{
					val = quickHitJackpotSix;
				}
				quickHitJackpotSix = val;
			}
			if (PlayerPreferencesWriter.HasKey(QUICK_HIT_JACKPOT_7_ENTRY_TAG + machineTag))
            {
                var val = PlayerPreferencesWriter.GetLong(QUICK_HIT_JACKPOT_7_ENTRY_TAG + machineTag);
				if (val < quickHitJackpotSeven)
                {
					val = quickHitJackpotSeven;
                }
				quickHitJackpotSeven = val;
            }
            if (PlayerPreferencesWriter.HasKey(QUICK_HIT_JACKPOT_8_ENTRY_TAG + machineTag))
            {
                var val = PlayerPreferencesWriter.GetLong(QUICK_HIT_JACKPOT_8_ENTRY_TAG + machineTag);
				if (val < quickHitJackpotEight)
                {
					val = quickHitJackpotEight;
                }
				quickHitJackpotEight = val;
            }
			if (PlayerPreferencesWriter.HasKey(QUICK_HIT_JACKPOT_9_ENTRY_TAG + machineTag))
            {
                var val = PlayerPreferencesWriter.GetLong(QUICK_HIT_JACKPOT_9_ENTRY_TAG + machineTag);
				if (val < quickHitJackpotNine)
                {
					val = quickHitJackpotNine;
                }
				quickHitJackpotNine = val;
            }
        }

        /// <summary>
        /// Overwrites only the fields whose type appears in the configuration; the others keep
        /// whatever value they held before. If a type appears twice, the later entry wins, since
        /// each case assigns without checking. Nothing is saved here.
        /// </summary>
        public void initQuickHitJackpots(MachineSettings machineSettings)
        {
            foreach (QuickHitJackpotParams quickHitJackpotConfig in machineSettings.data.jackpotConfiguration.quickHitJackpotConfig.quickHitJackpots) 
            {
                switch (quickHitJackpotConfig.jackpotType) 
                {
			        case eJackpotType.QUICK_HIT_JACKPOT_3:
				        quickHitJackpotThree = quickHitJackpotConfig.initialJackpot;
				        break;
                    case eJackpotType.QUICK_HIT_JACKPOT_4:
					    quickHitJackpotFour = quickHitJackpotConfig.initialJackpot;
					    break;
				    case eJackpotType.QUICK_HIT_JACKPOT_5:
					    quickHitJackpotFive = quickHitJackpotConfig.initialJackpot;
					    break;
				    case eJackpotType.QUICK_HIT_JACKPOT_6:
					    quickHitJackpotSix = quickHitJackpotConfig.initialJackpot;
					    break;
                    case eJackpotType.QUICK_HIT_JACKPOT_7:
                        quickHitJackpotSeven = quickHitJackpotConfig.initialJackpot;
                        break;
                    case eJackpotType.QUICK_HIT_JACKPOT_8:
                        quickHitJackpotEight = quickHitJackpotConfig.initialJackpot;
                        break;
                    case eJackpotType.QUICK_HIT_JACKPOT_9:
					    quickHitJackpotNine = quickHitJackpotConfig.initialJackpot;
					    break;
                }
            }    
        }
    }
}
