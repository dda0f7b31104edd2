/*
 * Routes quick-hit jackpot updates to the matching QuickHitJackpotItem in jackpotItems. Every
 * public setter and getter goes through getJackpotItemFromJackpotType, which maps a jackpot type
 * to a fixed array slot. Types that map to no item are skipped without error.
 * setJackpotsBetRequirements turns each jackpot's minimum bet into tooltip text, and a click on
 * the background bar flashes every item's tooltip.
 */
using UnityEngine;
using TMPro;
using MelriRia;

namespace MelriRia
{
    public class QuickHitJackpotGUI : MonoBehaviour
    {
        public QuickHitJackpotItem[] jackpotItems;
        public bool ShouldDisplayMinimumTotalBet;
        int m_NumberOfLines;
        double m_FeatureTax;
        public tk2dUIItem quickHitJackpotBackground;


        void Awake()
        {
            // The background bar is optional.
            if (quickHitJackpotBackground != null)
                quickHitJackpotBackground.OnClick += onBarClicked;
        }

        public void onBarClicked()
        {
            // Each item decides for itself whether to show: onInfoClick returns early while that
            // jackpot is active.
            foreach (QuickHitJackpotItem item in jackpotItems)
            {
                item.onInfoClick();
            }
        }

        public void setQuickHitJackpotAmount( eJackpotType jackpotType, long amount)
        {
            QuickHitJackpotItem jackpotItem = getJackpotItemFromJackpotType(jackpotType);
            if (jackpotItem != null)
            {
                jackpotItem.setAmountForJackpot(amount);
            }
        }

        public void setQuickHitJackpotStatus(eJackpotType jackpotType, bool status)
        {
            QuickHitJackpotItem jackpotItem = getJackpotItemFromJackpotType(jackpotType);
            if (jackpotItem != null)
            {
                jackpotItem.setStatusForJackpot(status);
            }
        }

        public long getJackpotItemCurrentValue(eJackpotType jackpotType)
        {
            QuickHitJackpotItem jackpotItem = getJackpotItemFromJackpotType(jackpotType);
            if (jackpotItem != null)
            {
                return jackpotItem.currentJackpotAmount;
            }

            // Types with no item read as 0.
            return 0;
        }

        private QuickHitJackpotItem getJackpotItemFromJackpotType(eJackpotType jackpotType)
        {
            // Types 4 to 9 index slots 0 to 5 directly, so the array needs at least six entries
            // for them. Type 3 uses slot 6 only when the array is longer than six. Any other type
            // gets null.
            switch (jackpotType)
            {
                case eJackpotType.QUICK_HIT_JACKPOT_4:
                    return jackpotItems[0];
                case eJackpotType.QUICK_HIT_JACKPOT_5:
                    return jackpotItems[1];
                case eJackpotType.QUICK_HIT_JACKPOT_6:
                    return jackpotItems[2];
                case eJackpotType.QUICK_HIT_JACKPOT_7:
                    return jackpotItems[3];
                case eJackpotType.QUICK_HIT_JACKPOT_8:
                    return jackpotItems[4];
                case eJackpotType.QUICK_HIT_JACKPOT_9:
                    return jackpotItems[5];
                case eJackpotType.QUICK_HIT_JACKPOT_3:
                    if (6 < jackpotItems.Length)
                    {
                        return jackpotItems[6];
                    }
                    
                    return null;
            }

            return null;
        }

        public void setJackpotsBetRequirements(QuickHitJackpotParams[] quickHitJackpots, int numberOfLines, double featureTax)
        {
            m_NumberOfLines = numberOfLines;
            // The lines and tax are stored, but only the formula below reads them.
            m_FeatureTax = featureTax;

            foreach (QuickHitJackpotParams quickHitjackpotParam in quickHitJackpots)
            {
                QuickHitJackpotItem jackpotItem = getJackpotItemFromJackpotType(quickHitjackpotParam.jackpotType);
                if (jackpotItem != null)
                {
                    // The setter only rewrites the item's tooltip text. When
                    // ShouldDisplayMinimumTotalBet is set, the second assignment replaces this
                    // one.
                    jackpotItem.minimumBetRequirement = (int)quickHitjackpotParam.minimumBet;

                    if (ShouldDisplayMinimumTotalBet)
                    {
                        // Per-line minimum times the lines plus the lines' feature tax. For
                        // example, minimumBet 2, 20 lines and featureTax 0.5 give 2 × (20 + 10) =
                        // 60. The int cast drops any fraction.
                        jackpotItem.minimumBetRequirement = (int)(quickHitjackpotParam.minimumBet * (m_NumberOfLines + (m_NumberOfLines * featureTax)));
                    }
                }
            }
        }

        public void shouldEnableToolTips(bool shouldEnableTooltips)
        {
            for (int i = 0; i < jackpotItems.Length; i++)
            {
                // Null slots are skipped here, unlike in the lookups above.
                if (jackpotItems[i] != null)
                {
                    jackpotItems[i].shouldEnableTooltips(shouldEnableTooltips);
                }
            }
        }
    }
}
