/*
 * Mirrors reels while they are populated: the symbols passed for reels 0 and 1 are recorded, then
 * reel 3 is rewritten from the reel 1 record and reel 4 from the reel 0 record, and reel 2 is left
 * untouched. Calls for reels 0 and 1 must come before those for 3 and 4. The records are cleared
 * only in the reel 4 call, so each pass needs that call to start the next pass empty.
 */
namespace MelriRia
{
    using System.Collections.Generic;
    using UnityEngine;

    public class MirrorReelsReelSystemSideExperience : ISideExperienceReelSystem
    {
        private List<Symbol> FirstReel = new List<Symbol>();
        private List<Symbol> SecondReel = new List<Symbol>();

        public void ModifySymbolDimensionsBeforeGeneration(List<SymbolDimensions> symbolDimensions, ResultSymbolData[] results)
        {
        }

        public void ModifyPopulationBeforeResultPopulation(int reelIndex, List<Symbol> reelSymbolList, MachineSettings machineSettings)
        {
            SymbolDimensions symbolDimensions = null;
            List<string> spriteNames = null;

            if (reelIndex == 0)
            {
                //Record reels state before display switch
                foreach (var symbol in reelSymbolList)
                {
                    FirstReel.Add(symbol);
                }
            }

            if (reelIndex == 1)
            {
                //Record reels state before display switch
                foreach (var symbol in reelSymbolList)
                {
                    SecondReel.Add(symbol);
                }
            }

            if (reelIndex == 3)
            {
                for (int i = 0; i < SecondReel.Count; i++)
                {
                    symbolDimensions = SecondReel[i].dimensions;
                    spriteNames = new List<string>() { SecondReel[i].spriteName };
                    // Each target symbol takes the recorded symbol's identifier, sprite name and
                    // dimensions. The target list needs at least as many entries as the record;
                    // for example, 3 recorded symbols overwrite indices 0 to 2.
                    reelSymbolList[i].setSymbol((int)symbolDimensions.symbolIdentifier, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
                    reelSymbolList[i].setSymbol(symbolDimensions);
                }
            }

            if (reelIndex == 4)
            {
                for (int i = 0; i < FirstReel.Count; i++)
                {
                    symbolDimensions = FirstReel[i].dimensions;
                    spriteNames = new List<string>() { FirstReel[i].spriteName };
                    reelSymbolList[i].setSymbol((int)symbolDimensions.symbolIdentifier, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
                    reelSymbolList[i].setSymbol(symbolDimensions);
                }

                //Clear reels state after display switch
                FirstReel.Clear();
                SecondReel.Clear();
            }
        }
    }
}
