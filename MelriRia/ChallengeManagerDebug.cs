/*
 * Challenge manager whose server sync and extra hooks do nothing: no player challenge data is
 * sent, active machine IDs are ignored, and the average bet is never used and reported as zero.
 */
using UnityEngine;

namespace MelriRia
{
    public class ChallengeManagerDebug : ChallengeManager
    {

        public ChallengeManagerDebug(ChallengeConstructorData challengeData, string machineTag, IPlayer player)
            : base(challengeData, machineTag, player)
        {
            
        }

        public override void sendUpdatePlayerChallengeDataToServer()
        {
        }

        public void setCompositeActiveMachines(int[] activeMachinesIDs)
        {
        }

        public bool shoudUseAverageBetNextSpin()
        {
            return false;
        }

        public long getAverageBetForNextSpin()
        {
            return 0;
        }
    }
}
