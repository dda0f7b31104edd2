/*
 * Carries the Facebook connect reward from the login stage to the next stage, tagged as
 * FACEBOOK_REWARD.
 */
namespace MelriRia
{
public class FacebookStageData : IStageData
{
    public FacebookStageData(long reward)
    {
        this.reward = reward;
    }

    public long reward{ get; private set; }

    public eStageDataType getStageDataType()
    {
        return eStageDataType.FACEBOOK_REWARD;
    }
}
}
