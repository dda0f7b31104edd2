/*
 * Applies the Wonderland Magic result to the symbols of one reel. Before each reel animates,
 * modifyReelBeforeAnimation reads the spin's Wonderland Magic result data into two fields.
 * HandleResultSymbol and setCascadeSymbol then read those fields to flip symbols horizontally and,
 * on one chosen reel, swap in mirror sprites. Those fields are the only state these calls share,
 * so the flip and the sprite swap depend on modifyReelBeforeAnimation having run for the current
 * spin.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRia{
    public class ReelWonderlandMagicSideExeprience : ISideExperienceOnReel
    {
        private int m_ReelNum;
        /// <summary>
        /// -1 marks that no reel is mirrored, and it is the value restored at the start of each
        /// spin.
        /// </summary>
        private int mirroredReel = -1;
        private bool m_ShouldFlipSymbol;
        private List<int> reelsToMirror;

        public ReelWonderlandMagicSideExeprience(int reelNum)
        {
            m_ReelNum = reelNum;
        }

        public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
        {
            // The scale is set on both branches so that a symbol flipped on an earlier spin is put
            // back to normal when its reel is not listed.
            if (reelsToMirror != null && reelsToMirror.Contains(m_ReelNum))
            {
                symbol.transform.localScale = new Vector3(-1, 1, 1); ;
            }
            else
            {
                symbol.transform.localScale = new Vector3(1, 1, 1); ;
            }

            if (m_ReelNum == mirroredReel){
                setMirroredSprite(symbol);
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
            return true;
        }

        public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult)
        {
            // Both fields are cleared first, so a spin without Wonderland Magic data leaves no
            // reel flipped or mirrored.
            reelsToMirror = null;
            mirroredReel = -1;         
            WonderlandMagicSideExperienceResultData data = currentSpinResult.resultSet.
            GetSideExperiencesResultData().Find(x => x.type == SideExperienceDataType.WONDERLAND_MAGIC_EXPERIENCE) as WonderlandMagicSideExperienceResultData;
            if (data != null)
            {
                reelsToMirror = data.m_ReelsToMirror;
                mirroredReel = data.m_MirroredReel;
            }
        }

        public void HandleStripList(List<Symbol> stripList)
        {
        }

        public void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData,
            List<string> symbolSpriteNames, MachineSettings machineSettings)
        {
            // This is the same rule as in HandleResultSymbol, applied to symbols that arrive
            // through a cascade.
            if (reelsToMirror != null && reelsToMirror.Contains(m_ReelNum))
            {
                animationSymbol.transform.localScale = new Vector3 (-1, 1, 1);;
            }
            else
            {
                animationSymbol.transform.localScale = new Vector3 (1, 1, 1);;
            }

            if (m_ReelNum == mirroredReel)
            {
                setMirroredSprite(animationSymbol);
            }
        }

        public bool shouldRecalculateReelDefinitions(int reelIndex)
        {
            return false;
        }

        private void setMirroredSprite(Symbol symbol)
        {
            // For example, a sprite named A becomes mirror_A; if the collection has no such
            // sprite, the symbol keeps its current sprite.
            string mirroredName = "mirror_" + symbol.graphicsNode.CurrentSprite.name;
            if (symbol.graphicsNode.Collection.spriteExists(mirroredName))
            {
                symbol.graphicsNode.SetSprite(mirroredName);
            }
        }
    }
}
