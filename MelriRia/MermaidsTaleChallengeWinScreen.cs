/*
 * Fills in and closes the challenge win panel. runWinAnimation writes the prize, bonus and win
 * amounts into three texts through Tools.convertToThreeDigitWithDecimal and needs nothing from
 * Start, so it can run right after instantiation. Start wires the collect button to close the
 * Screen component on the same object.
 */
namespace MelriRia
{
    using System;
    using TMPro;
    using UnityEngine;

    public class MermaidsTaleChallengeWinScreen : MonoBehaviour
    {
        [SerializeField]
        private TextMeshPro challengeBonusText;
        [SerializeField]
        private TextMeshPro challengeScoreText;
        [SerializeField]
        private TextMeshPro challengeWin;
        [SerializeField]
        private tk2dUIItem collectButton;
        private Screen screen;

        private void Start()
        {
            this.screen = base.GetComponent<Screen>();
            this.collectButton.OnClick += new System.Action(this.onCollectClick);
        }

        private void onCollectClick()
        {
            this.screen.Close();
        }

        public void runWinAnimation(TimedChallengeResultData data)
        {
            this.challengeScoreText.text = Tools.convertToThreeDigitWithDecimal(data.challengePrize);
            this.challengeBonusText.text = Tools.convertToThreeDigitWithDecimal(data.challengeBonus);
            this.challengeWin.text = Tools.convertToThreeDigitWithDecimal(data.winAmount);
        }
    }
}
