/*
 * Keeps bronze, silver and gold progressive jackpot values per machine tag. Current values live in
 * PlayerPreferencesWriter under keys made of the entry tag, an underscore and the machine tag.
 * Starting values from machine settings are held in memory in three dictionaries keyed by machine
 * tag. initJackpots must run for a machine before a load for it can fall back to those starting
 * values. Save methods set the key and raise isDirty without flushing; the owning Player flushes
 * in saveDirty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
    public class ProgressiveJackpotPersistentData
    {
        public static readonly string BRONZE_JACKPOT_ENTRY_TAG = "bronzejackpot";
        public static readonly string SILVER_JACKPOT_ENTRY_TAG = "silverjackpot";
        public static readonly string GOLD_JACKPOT_ENTRY_TAG = "goldjackpot";
        /// <summary>
        /// Machine tag for which values under the unsuffixed entry tags are copied into the
        /// suffixed keys by runBackwardsCompatibility.
        /// </summary>
        public static readonly string BACKWARDS_COMPATIBILITY_PANDA_ARABIAN_SLOTS = "arabianpandaslots";

        /// <summary>
        /// Starting values per machine tag, filled by initJackpots and used only when no stored
        /// value exists; they are never persisted.
        /// </summary>
        private Dictionary <string, long> initialBronzeJackpots = new Dictionary<string, long> ();
        private Dictionary <string, long> initialSilverJackpots = new Dictionary<string, long> ();
        private Dictionary <string, long> initialGoldJackpots = new Dictionary<string, long> ();
        /// <summary>
        /// Set by every save method and cleared by Player.saveDirty after it flushes.
        /// </summary>
        public bool isDirty = false;

        public ProgressiveJackpotPersistentData()
        {
        }
            
        /// <summary>
        /// The migration runs first so that legacy values are already stored before any load for
        /// this machine. For each configured jackpot, the first entry per type and machine is kept;
        /// a repeated call or a duplicate type in the config leaves the existing starting value
        /// unchanged. Types other than bronze, silver and gold are ignored.
        /// </summary>
        public void initJackpots(MachineSettings machineSettings)
        {
            runBackwardsCompatibility (machineSettings);

            foreach (ProgressiveJackpotParams progJackpotConfig in machineSettings.data.jackpotConfiguration.progressiveJackpotConfig.progressiveJackpots) 
            {
                switch (progJackpotConfig.jackpotType) 
                {
                    case eJackpotType.BRONZE:
                        if (!initialBronzeJackpots.ContainsKey (machineSettings.MACHINE_TAG)) 
                        {
                            initialBronzeJackpots.Add (machineSettings.MACHINE_TAG, (long)progJackpotConfig.initialJackpot);
                        }
                        break;

                    case eJackpotType.SILVER:
                        if (!initialSilverJackpots.ContainsKey (machineSettings.MACHINE_TAG)) 
                        {
                            initialSilverJackpots.Add (machineSettings.MACHINE_TAG, (long)progJackpotConfig.initialJackpot);
                        }
                        break;

                    case eJackpotType.GOLD:
                        if (!initialGoldJackpots.ContainsKey (machineSettings.MACHINE_TAG)) 
                        {
                            initialGoldJackpots.Add (machineSettings.MACHINE_TAG, (long)progJackpotConfig.initialJackpot);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Applies only to the one legacy tag. For each colour, it copies the unsuffixed value to
        /// the suffixed key only when the suffixed key is missing and the unsuffixed key exists, so
        /// an existing per-machine value is never overwritten. The unsuffixed keys are left in
        /// place.
        /// </summary>
        private void runBackwardsCompatibility(MachineSettings machineSettings)
        {
            string keySuffix = "_" + machineSettings.MACHINE_TAG;
            if (machineSettings.MACHINE_TAG == BACKWARDS_COMPATIBILITY_PANDA_ARABIAN_SLOTS) 
            {
                if (!PlayerPreferencesWriter.HasKey (BRONZE_JACKPOT_ENTRY_TAG + keySuffix) && PlayerPreferencesWriter.HasKey (BRONZE_JACKPOT_ENTRY_TAG)) 
                {
                    saveBronzeJackpot (machineSettings.MACHINE_TAG, PlayerPreferencesWriter.GetLong (BRONZE_JACKPOT_ENTRY_TAG));
                }
                if (!PlayerPreferencesWriter.HasKey (SILVER_JACKPOT_ENTRY_TAG + keySuffix) && PlayerPreferencesWriter.HasKey (SILVER_JACKPOT_ENTRY_TAG)) 
                {
                    saveSilverJackpot (machineSettings.MACHINE_TAG, PlayerPreferencesWriter.GetLong (SILVER_JACKPOT_ENTRY_TAG));
                }
                if (!PlayerPreferencesWriter.HasKey (GOLD_JACKPOT_ENTRY_TAG + keySuffix) && PlayerPreferencesWriter.HasKey (GOLD_JACKPOT_ENTRY_TAG)) 
                {
                    saveGoldJackpot (machineSettings.MACHINE_TAG, PlayerPreferencesWriter.GetLong (GOLD_JACKPOT_ENTRY_TAG));
                }
            }
        }
				
        /// <summary>
        /// The stored value wins; otherwise the starting value is used, and that lookup throws
        /// KeyNotFoundException if initJackpots has not run for this tag.
        /// </summary>
        public long loadBronzeJackpot(string machineTag)
        {
            string keySuffix = "_" + machineTag;
            if (PlayerPreferencesWriter.HasKey (BRONZE_JACKPOT_ENTRY_TAG + keySuffix)) 
            {
                return PlayerPreferencesWriter.GetLong (BRONZE_JACKPOT_ENTRY_TAG + keySuffix);
            }

            return initialBronzeJackpots [machineTag];
        }

        public long loadSilverJackpot(string machineTag)
        {
            string keySuffix = "_" + machineTag;
            if (PlayerPreferencesWriter.HasKey (SILVER_JACKPOT_ENTRY_TAG + keySuffix)) 
            {
                return PlayerPreferencesWriter.GetLong (SILVER_JACKPOT_ENTRY_TAG + keySuffix);
            }

            return initialSilverJackpots [machineTag];
        }

        public long loadGoldJackpot(string machineTag)
        {
            string keySuffix = "_" + machineTag;
            if (PlayerPreferencesWriter.HasKey (GOLD_JACKPOT_ENTRY_TAG + keySuffix)) 
            {
                return PlayerPreferencesWriter.GetLong (GOLD_JACKPOT_ENTRY_TAG + keySuffix);
            }

            return initialGoldJackpots [machineTag];
        }

        /// <summary>
        /// Writes without flushing; isDirty tells Player.saveDirty to call
        /// PlayerPreferencesWriter.Save.
        /// </summary>
        public void saveBronzeJackpot(string machineTag, long newJackpotValue)
        {
            string keySuffix = "_" + machineTag;
            PlayerPreferencesWriter.SetLong(BRONZE_JACKPOT_ENTRY_TAG + keySuffix, newJackpotValue);
            isDirty = true;
        }

        public void saveSilverJackpot(string machineTag, long newJackpotValue)
        {
            string keySuffix = "_" + machineTag;
            PlayerPreferencesWriter.SetLong(SILVER_JACKPOT_ENTRY_TAG + keySuffix, newJackpotValue);
            isDirty = true;
        }

        public void saveGoldJackpot(string machineTag, long newJackpotValue)
        {
            string keySuffix = "_" + machineTag;
            PlayerPreferencesWriter.SetLong(GOLD_JACKPOT_ENTRY_TAG + keySuffix, newJackpotValue);
            isDirty = true;
        }
    }
}
