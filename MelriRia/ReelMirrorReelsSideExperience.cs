/*
 * Decides through shouldAnimateReel whether reel 2 animates, while tracking free spins; every
 * other reel index returns true, and the remaining members do nothing. freespins adds each scatter
 * award and drops by one on each reel 2 call while it is positive. isFirstFreeSpinCheck lets the
 * first such call animate and suppresses the rest until the count returns to 0.
 */
namespace MelriRia
{
    using System.Collections.Generic;

    public class ReelMirrorReelsSideExperience : ISideExperienceOnReel
    {
        private int freespins = 0;

        private bool isFirstFreeSpinCheck = true;
        private bool shouldStickPrefab;

        public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
        {
            if (reelIndex == 2)
            {
                if (currentSpinResult.hasScatter)
                {
                    freespins += currentSpinResult.freeSpins;
                    // Trace: at 0, a scatter awarding 10 makes 10 and returns true. The next call
                    // animates and drops the count to 9, the following nine calls return false
                    // down to 0, and the call after that resets the flag. A retrigger at 5 that
                    // adds 10 makes 15 and counts down without animating.
                    if (freespins - currentSpinResult.freeSpins <= 0)
                    {
                        isFirstFreeSpinCheck = true;
                        return true;
                    }
                }

                if (freespins > 0) //We are in Freespins
                {                    
                    if(isFirstFreeSpinCheck)
                    {
                        isFirstFreeSpinCheck = false;
                        freespins--;
                        return true;
                    }
                    else
                    {
                        freespins--;
                        return false;
                    }
                }
                else //Freespins ended
                {
                    isFirstFreeSpinCheck = true;
                }
            }
            return true;
        }

        public void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MachineSettings machineSettings)
        {
        }

        public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
        {
        }

        public void Reset()
        {
        }

        public void OnReelMovementStop(int reelIndex)
        {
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
