/*
 * Packet carrying a whole result set, tagged ENFORCE_REEL_STATE.
 */
namespace MelriRia
{
    public class EnforceReelStateResultData : ISideExperienceResultData
    {
        public ResultSet resultSet;
        public SideExperienceDataType type
        {
            get { return SideExperienceDataType.ENFORCE_REEL_STATE; }
        }
    }
}
