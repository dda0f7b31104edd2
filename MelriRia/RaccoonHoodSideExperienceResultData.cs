/*
 * Per-spin record added to a ResultSet saying which raccoon variant played. Only the hammer passes
 * a payload, which tells whether this spin opened or closed its sequence; sword and arrows pass
 * null.
 */
namespace MelriRia
{
    public sealed partial class RaccoonHoodSideExperienceResultData : ISideExperienceResultData
    {
        public RaccoonHoodSideExperienceResultData(RaccoonHoodSideExperience.RaccoonExperienceType raccoonExperienceType, IRaccoonHoodExperienceResultData data = null)
        {
            RaccoonExperienceType = raccoonExperienceType;
            Data = data;
        }

        /// <summary>
        /// Both flags are set together only if a sequence could open and close on the same spin.
        /// </summary>
        public class RaccoonHammerExperienceResultData : IRaccoonHoodExperienceResultData
        {
            public RaccoonHammerExperienceResultData(bool isFirstSpin, bool isLastSpin)
            {
                IsFirstSpin = isFirstSpin;
                IsLastSpin = isLastSpin;
            }
            public bool IsFirstSpin { get; set; }
            public bool IsLastSpin { get; set; }
        }

        /// <summary>
        /// A fixed tag, so consumers can find this record among other side-experience data.
        /// </summary>
        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.RACCOONHOOD_DATA; }
        }

        public IRaccoonHoodExperienceResultData Data { get; set; }

        public RaccoonHoodSideExperience.RaccoonExperienceType RaccoonExperienceType
        {
            get; private set;
        }
    }
}
