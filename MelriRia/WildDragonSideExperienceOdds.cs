/*
 * Holds the Wild Dragon probabilities that the experience reads. Construction copies the machine's
 * configured values into the default fields and then into the live properties. Parse can overwrite
 * five of the live values from JSON, but if any one is missing, every live value goes back to its
 * default. DisableDuringStickyWilds is never read from JSON, so it always keeps the configured
 * value. After each load or parse, the original fields take a snapshot of the live values.
 */
using System;

namespace MelriRia {
    public class WildDragonSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug {
        /// <summary>
        /// Configured fallback values, copied from the machine settings' wildDragonValues at
        /// construction. They are restored whenever Parse fails.
        /// </summary>
        public bool defaultDisableDuringStickyWilds;
        public float defaultSymbolReplaceOdds;
        public float defaultFreeSpinSymbolReplaceOdds;
        public float defaultBuildupDisplayOdds;
        public float defaultExperienceDisplayOdds;
        public float defaultFreeSpinExperienceDisplayOdds;

        private bool originalDisableDuringStickyWilds;
        private float originalExperienceDisplayOdds;
        private float originalFreeSpinSymbolReplaceOdds;
        private float originalBuildupDisplayOdds;
        private float originalsymbolReplaceOdds;
        private float originalFreeSpinExperienceDisplayOdds;

        /// <summary>
        /// Live values the experience reads. Only this class sets them, through LoadDefaultOdds and
        /// Parse.
        /// </summary>
        public bool DisableDuringStickyWilds { get; private set; }
        public float FreeSpinSymbolReplaceOdds { get; private set; }
        public float SymbolReplaceOdds { get; private set; }
        public float BuildupDisplayOdds { get; private set; }
        public float ExperienceDisplayOdds { get; private set; }
        public float FreeSpinExperienceDisplayOdds { get; private set; }

        public WildDragonSideExperienceOdds(MachineSettings machineSettings) {
            defaultDisableDuringStickyWilds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.DisableDuringStickyWilds;
            defaultFreeSpinSymbolReplaceOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.FreeSpinSymbolReplaceOdds;
            defaultSymbolReplaceOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.SymbolReplaceOdds;
            defaultBuildupDisplayOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.BuildupDisplayOdds;
            defaultExperienceDisplayOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.ExperienceDisplayOdds;
            defaultFreeSpinExperienceDisplayOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.FreeSpinExperienceDisplayOdds;
            LoadDefaultOdds();

            originalDisableDuringStickyWilds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.DisableDuringStickyWilds;
            originalFreeSpinExperienceDisplayOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.FreeSpinSymbolReplaceOdds;
            originalsymbolReplaceOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.SymbolReplaceOdds;
            originalBuildupDisplayOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.BuildupDisplayOdds;
            originalExperienceDisplayOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.ExperienceDisplayOdds;
            originalFreeSpinExperienceDisplayOdds = machineSettings.data.sideExperiencesConfiguration.wildDragonValues.FreeSpinExperienceDisplayOdds;
        }

        /// <summary>
        /// Restores all six live values, including any that Parse had already set, and then
        /// re-snapshots the original fields.
        /// </summary>
        private void LoadDefaultOdds() {
            DisableDuringStickyWilds = defaultDisableDuringStickyWilds;
            FreeSpinSymbolReplaceOdds = defaultFreeSpinSymbolReplaceOdds;
            SymbolReplaceOdds = defaultSymbolReplaceOdds;
            BuildupDisplayOdds = defaultBuildupDisplayOdds;
            ExperienceDisplayOdds = defaultExperienceDisplayOdds;
            FreeSpinExperienceDisplayOdds = defaultFreeSpinExperienceDisplayOdds;

            originalDisableDuringStickyWilds = DisableDuringStickyWilds;
            originalExperienceDisplayOdds = ExperienceDisplayOdds;
            originalFreeSpinExperienceDisplayOdds = FreeSpinExperienceDisplayOdds;
            originalFreeSpinSymbolReplaceOdds = FreeSpinSymbolReplaceOdds;
            originalBuildupDisplayOdds = BuildupDisplayOdds;
            originalsymbolReplaceOdds = SymbolReplaceOdds;
        }

        /// <summary>
        /// Fields are read only when the type string equals WILD_DRAGON_EXPERIENCE, the enum name
        /// that getOddsUniqueName returns. With a missing or different type, nothing changes and no
        /// error is logged, because parseSuccess stays true. The keys are used as written here;
        /// symbolReplaceOdds starts with a lowercase letter, unlike the other four.
        /// </summary>
        public void Parse(JSONObject jsonObject) {
            var parseSuccess = true;

            if (jsonObject.hasFieldOfType("type", JSONObject.Type.STRING) && string.Equals(jsonObject.GetField("type").str, getOddsUniqueName())) {
                if (jsonObject.hasFieldOfType("symbolReplaceOdds", JSONObject.Type.NUMBER)) {
                    SymbolReplaceOdds = jsonObject.GetField("symbolReplaceOdds").f;
                } else {
                    parseSuccess = false;
                }

                if (jsonObject.hasFieldOfType("FreeSpinSymbolReplaceOdds", JSONObject.Type.NUMBER)) {
                    FreeSpinSymbolReplaceOdds = jsonObject.GetField("FreeSpinSymbolReplaceOdds").f;
                } else {
                    parseSuccess = false;
                }

                if (jsonObject.hasFieldOfType("BuildupDisplayOdds", JSONObject.Type.NUMBER)) {
                    BuildupDisplayOdds = jsonObject.GetField("BuildupDisplayOdds").f;
                } else {
                    parseSuccess = false;
                }

                if (jsonObject.hasFieldOfType("ExperienceDisplayOdds", JSONObject.Type.NUMBER)) {
                    ExperienceDisplayOdds = jsonObject.GetField("ExperienceDisplayOdds").f;
                } else {
                    parseSuccess = false;
                }

                if (jsonObject.hasFieldOfType("FreeSpinExperienceDisplayOdds", JSONObject.Type.NUMBER)) {
                    FreeSpinExperienceDisplayOdds = jsonObject.GetField("FreeSpinExperienceDisplayOdds").f;
                } else {
                    parseSuccess = false;
                }
            }

            // Example: a matching object with symbolReplaceOdds 0.2 but no BuildupDisplayOdds
            // first sets SymbolReplaceOdds to 0.2. This branch then logs the error and restores
            // every value, including that 0.2, to its default.
            if (!parseSuccess) {
                LogManager.sharedManager.LogError("Could Not Parse Wild Dragon Odds!");
                LoadDefaultOdds();
            }

            originalDisableDuringStickyWilds = DisableDuringStickyWilds;
            originalExperienceDisplayOdds = ExperienceDisplayOdds;
            originalFreeSpinExperienceDisplayOdds = FreeSpinExperienceDisplayOdds;
            originalBuildupDisplayOdds = BuildupDisplayOdds;
            originalsymbolReplaceOdds = SymbolReplaceOdds;
            originalFreeSpinSymbolReplaceOdds = FreeSpinSymbolReplaceOdds;
        }

        public string getOddsUniqueName() {
            return SideExperienceDataType.WILD_DRAGON_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType() {
            return SideExperienceDataType.WILD_DRAGON_EXPERIENCE;
        }

        /// <summary>
        /// Always null; unlike the Tornado parser's enforce mode, this parser never offers an odds
        /// identifier.
        /// </summary>
        public string getOddsIdentifier() {
            return null;
        }
    }
}
