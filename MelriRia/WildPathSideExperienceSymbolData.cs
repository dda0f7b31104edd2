/*
 * Per-symbol data for the wild path side experience: a symbol's original identifier, whether it is
 * a wild path symbol, and its column and row on the reels. Reel dimensions arrive separately
 * through setReelDimensions. Swap entries are collected by index in wildSwapVectorShouldSwap.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class WildPathSideExperienceSymbolData : ISideExperienceSymbolData
    {
        public int origSymbolIdentifier;
        public bool isWildPathSymbol;
        public Symbol symbol;
        public Reel reelObject;
        public int degrees;
        public int rows;
        public int columns;
        public int columnOnReels;
        public int rowOnReels;
        public Dictionary<int, WildPathDataPack> wildSwapVectorShouldSwap = new Dictionary<int, WildPathDataPack>();
        
        public WildPathSideExperienceSymbolData(int originalSymbolIdentifier, bool isWildPathSymbol , int columnOnReels, int rowOnReels)
        {
            this.columnOnReels = columnOnReels;
            this.rowOnReels = rowOnReels;
            this.isWildPathSymbol = isWildPathSymbol;
            origSymbolIdentifier = originalSymbolIdentifier;
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.WILD_PATH_EXPERIENCE;
            }
        }

        public void addVectorToSwappingDict(int index, WildPathDataPack dataPack)
        {
            // Dictionary.Add throws an ArgumentException if the same index is added twice for this
            // symbol.
            wildSwapVectorShouldSwap.Add(index, dataPack);
        }

        /// <summary>
        /// This takes columns before rows, which is the reverse of the field order.
        /// </summary>
        public void setReelDimensions(int columns, int rows)
        {
            this.rows = rows;
            this.columns = columns;
        }
        
    }
}
