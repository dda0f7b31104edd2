/*
 * Hosts a bonus screen that hands play to an ITwoButtonsBonusLogics component on the same object.
 * StartBonus records the amount, disables both buttons, calls setup with a close callback, then
 * calls startBonus. When the logic closes, it plays a spin sound, closes the Screen, and only
 * after that reports finalWinAmount to the caller.
 */
using System;
using UnityEngine;

namespace MelriRia.Bonuses
{
    /// <summary>
    /// StartBonus fetches Screen and OnBonusEnd closes it, so the attribute makes sure the
    /// component is present.
    /// </summary>
    [RequireComponent(typeof(Screen))]

    public class TwoButtonsBonus : AbstractBonus
    {
        public AudioClip a_background;
        public tk2dUIItem leftButton;
        public tk2dUIItem rightButton;

        private ITwoButtonsBonusLogics logics;

        private Screen screen;

        private int scoreAmount;

        private System.Action<int> onBonusEnd;

        private int finalWinAmount;

        public override void StartBonus(int scoreAmount, System.Action<int> onBonusEnd)
        {
            this.finalWinAmount = scoreAmount;
            this.scoreAmount = scoreAmount;
            this.onBonusEnd = onBonusEnd;

            this.screen = this.GetComponent<Screen>();
            setLogics();

            logics.startBonus();
        }

        private void setLogics()
        {
            this.leftButton.enabled = false;
            this.rightButton.enabled = false;

            this.logics = this.GetComponent(typeof(ITwoButtonsBonusLogics)) as ITwoButtonsBonusLogics;
            this.logics.setup(this.scoreAmount, this.leftButton, this.rightButton, delegate()
                {
                    OnBonusEnd();
                }
            );
        }

        private void OnBonusEnd()
        {
            SoundManager.sharedManager().crossInSpinSound();
            this.screen.Close(delegate()
                {
                    if (onBonusEnd != null)
                        onBonusEnd(finalWinAmount);
                }
            );
        }
    }
}
