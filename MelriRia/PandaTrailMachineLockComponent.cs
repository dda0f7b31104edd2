/*
 * Decides whether a trail machine tile is locked and shows the lock overlay. setPlayerDetails
 * should run before setMachineComponent, which reads the stored level and balance-tier flag.
 * setMachineComponent sets the banner sprite, and only when accumulated progress reaches the third
 * reward target does it check the stage's requirements: balance stages lock unless their unlock
 * preference is "yes", other stages lock when the required level exceeds the player's.
 * disableMachine greys the banner, shows the overlay text and raises the flag that
 * getShouldDisablePlay returns.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Responsible for machine locking state in the trails feature
    /// flow -> Locked because of the lock layer complete  OR Locked because Level is lower than required
    /// </summary>
    public class PandaTrailMachineLockComponent : MonoBehaviour, ITrailMachineLockComponent
    {

        public PandaSlotsLobbyMachineLockLayer lockLayer;
        public tk2dSprite lockLayerSprite;
        public GameObject lockLayerTextObject;
        public GameObject lockGraphics;
        public GameObject minimumBetComponent;

        /// <summary>
        /// Appended to the machine name to pick the banner sprite.
        /// </summary>
        private static readonly string THEME_SUFFIX = "_theme";
        private static readonly string LOCK_LAYER_LEVEL = "CHALLENGE\nCOMPLETE!\n<size=170>REACH LEVEL {0}\nTO CONTINUE THIS\nCHALLENGE</size>";
        private static readonly string LOCK_LAYER_BALANCE = "CHALLENGE\nCOMPLETE!\n<size=170>REACH A BALANCE OF\n{0}\nTO CONTINUE THIS\nCHALLENGE</size>";
        private static readonly string BALANCE_LOCK_LAYER_SPRITE_NAME = "highroller_lock";

        private Material material;
        private int playerLevel;
        private long playerBalance;

        public tk2dSprite machineBanner;

        /// <summary>
        /// Only ever set to true within this class.
        /// </summary>
        private bool shouldDisablePlay = false;
        /// <summary>
        /// Starts true, so the minimum bet stays hidden unless setPlayerDetails passes false.
        /// </summary>
        private bool balanceTierState = true;

        /// <summary>
        /// Sets the machine component.
        /// </summary>
        public void setMachineComponent(PandaTrailChallengesData challengeData)
        {
            bool isLocked = false;
            if (machineBanner != null)
            {
                machineBanner.SetSprite(challengeData.machine + THEME_SUFFIX);
            }

            // Reads index 2, so rewardPerTarget needs at least three entries; below that target no
            // lock is applied.
            if (challengeData.dataPack.accumulated >= challengeData.rewardPerTarget[2].target)
            {
                StageRequirements stageRequirements = GameConfig.data.getStageRequirements(challengeData.machine);
                // BALANCE TIER MACHINES should be a part of the budget layer and sonot be blocked by the complete layer
                if (stageRequirements.requiredBalance > 0)
                {
                    // If not unlocked
                    if (PlayerPreferencesWriter.HasKey(Lobby.STAGE_UNLOCKED_STRING + stageRequirements.stageName, null))
                    {

                        // Only the exact value "yes" counts as unlocked; a missing key also locks.
                        string unlockedValue = PlayerPreferencesWriter.GetString(Lobby.STAGE_UNLOCKED_STRING + stageRequirements.stageName, null);
                        // Lock if not unlocked
                        if (!unlockedValue.Equals("yes"))
                        {
                            disableMachine(false, string.Format(LOCK_LAYER_BALANCE, stageRequirements.requiredBalance));
                            isLocked = true;
                        }
                    }
                    else
                    {
                        disableMachine(false, string.Format(LOCK_LAYER_BALANCE, stageRequirements.requiredBalance));
                        isLocked = true;
                    }
                }
                else if (stageRequirements.requiredLevel > playerLevel)
                {
                    // A level lock keeps the default lock graphics and sprite.
                    disableMachine(true, string.Format(LOCK_LAYER_LEVEL, stageRequirements.requiredLevel));
                    isLocked = true;
                }
            }

            if (machineBanner != null && minimumBetComponent != null)
            {
                // The minimum bet shows only when non-zero, the machine is unlocked and
                // balanceTierState is false.
                if (challengeData.minimumBetForChallenge != 0 && !isLocked && !balanceTierState)
                {
                    ITextComponent textComponent = minimumBetComponent.GetComponent(typeof(ITextComponent)) as ITextComponent;
                    textComponent.text = Tools.getNumericFormatString(challengeData.minimumBetForChallenge);
                }
                else
                {
                    // Hides the label's parent, so the whole minimum-bet group disappears.
                    minimumBetComponent.transform.parent.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Disables the machine.
        /// </summary>
        void disableMachine(bool isLevelLock, string lockLayerText)
        {
            // A balance lock swaps the lock graphics for the high-roller sprite.
            if (!isLevelLock)
            {
                lockGraphics.SetActive(false);
                lockLayerSprite.SetSprite(BALANCE_LOCK_LAYER_SPRITE_NAME);
            }
            // Renderer.material returns this renderer's own material instance, so the greyscale
            // affects only this banner.
            material = machineBanner.gameObject.GetComponent<Renderer>().material;
            material.SetFloat("_GrayScale", 1.0f);
            lockLayer.SetLockLayerCompleteString(lockLayerText);
            lockLayer.gameObject.SetActive(true);
            shouldDisablePlay = true;

        }

        /// <summary>
        /// Sets details of the player after initial machine setup
        /// </summary>
        /// <param name="playerLevel">Player level.</param>
        /// <param name="playerBalance">Player balance.</param>
        public void setPlayerDetails(int playerLevel, long playerBalance, bool balanceTierState)
        {
            this.balanceTierState = balanceTierState;
            this.playerLevel = playerLevel;
            this.playerBalance = playerBalance;
        }

        public bool getShouldDisablePlay()
        {
            return shouldDisablePlay;
        }

        public GameObject getGameObject()
        {
            return this.gameObject;
        }
    }
}
