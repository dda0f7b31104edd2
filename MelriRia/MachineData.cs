/*
 * Keeps one jackpot amount per machine, stored through PlayerPreferencesWriter under a key built
 * from the machine name. The constructor sets the default and then replaces it with any stored
 * value, and each assignment to Jackpot writes the value back and saves.
 */
using UnityEngine;


namespace MelriRia
{
    public class MachineData : IMachineData
    {
        public static readonly string JACKPOT_ENTRY_TAG = "jackpot";

        public const long INITIAL_DEFAULT_JACKPOT = 1000000L;

        long _Jackpot = 0;
        long _BronzeJackpot = 0;
        long _SilverJackpot = 0;
        long _GoldJackpot = 0;

        string machineName;

        public MachineData(string machineName)
        {
            this.machineName = machineName;
            // The default has to come before load(), so it lasts only when nothing is stored for
            // this machine.
            _Jackpot = INITIAL_DEFAULT_JACKPOT;
            load();
        }

        public long Jackpot{
            get {
                return _Jackpot;
            }

            set
            {
                _Jackpot = value;
                // Every assignment saves at once, even when the value is unchanged.
                save();
            }
        }

        public bool hasJackpotBeenSet()
        {
            if (PlayerPreferencesWriter.HasKey(getKeyName(JACKPOT_ENTRY_TAG))) {
                return true;
            }
            return false;
        }
        
               
        private void save ()
        {
            PlayerPreferencesWriter.SetLong(getKeyName(JACKPOT_ENTRY_TAG), _Jackpot);
 
            PlayerPreferencesWriter.Save();
        }

        private string getKeyName(string key)
        {
            // For example, machine "Reel" gives the key "Reel_jackpot".
            return machineName + "_" + key;
        }

        private void load()
        {
            if (PlayerPreferencesWriter.HasKey(getKeyName(JACKPOT_ENTRY_TAG)))
                _Jackpot = PlayerPreferencesWriter.GetLong(getKeyName(JACKPOT_ENTRY_TAG));
            LogManager.sharedManager.Log("Machine " + machineName + " data loaded");
        }
    }
}
