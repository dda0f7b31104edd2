/*
 * Per-reel hook for golden reels. Its only active step links each result symbol carrying
 * golden-reels data to the on-screen symbol and this reel. The other hooks do nothing or return
 * fixed answers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{

    public class ReelGoldenReels : ISideExperienceOnReel
    {
        private Reel m_Reel;

        public ReelGoldenReels(Reel reel)
        {
            this.m_Reel = reel;
        }

        public void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MachineSettings machineSettings)
        {
        }

        public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
        {
            foreach(var sideExperienceData in symbolData.sideExperiences)
            {
                // The type tag decides the cast; data from other side experiences is passed over.
                if (sideExperienceData.type == SideExperienceDataType.GOLDEN_REELS_DATA)
                {
                    GoldenReelsSymbolData goldenReelsSymbolData = (GoldenReelsSymbolData)sideExperienceData;

                    goldenReelsSymbolData.symbol = symbol;
                    // Overwrites any earlier link, so the data points at the latest symbol
                    // handled.
                    goldenReelsSymbolData.reel = this.m_Reel;
                }
            }
        }

        public void Reset()
        {
        }

        public void OnReelMovementStop(int reelIndex)
        {
        }

        public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
        {
            // Every reel animates regardless of the spin results.
            return true;
        }

        public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult)
        {
        }

        public void HandleStripList(List<Symbol> stripList)
        {
        }

        public bool shouldRecalculateReelDefinitions(int reelIndex)
        {
            return false;
        }
    }
}
