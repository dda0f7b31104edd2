/*
 * Carries the simulated golden-reels spins and their summed win from the side experience into the
 * result set, tagged with the golden-reels data type.
 */
using Hive.Common;

namespace MelriRia
{
    public class GoldenReelsResultData : ISideExperienceResultData
    {
        public GoldenReelsSideExperience.SpinEvent[] spinEvents;

        public long win;

        public GoldenReelsResultData(GoldenReelsSideExperience.SpinEvent[] spin_events, long win)
        {
            spinEvents = spin_events;
            this.win = win;
        }

        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.GOLDEN_REELS_DATA; }
        }
    }
}
