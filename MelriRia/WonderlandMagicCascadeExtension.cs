/*
 * Cascade rule that removes every symbol of each winning line. While InExperience is set, it also
 * removes the symbol in the mirrored column of the same row. shouldCascade must run first because
 * it stores the spin result that getCascadeSymbolsToCascade reads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class WonderlandMagicCascadeExtension : ICascadeLogicExtension
    {
        private CascadingSpinResult m_Results;
        private MachineTableDimensions m_Dimensions;

        public bool InExperience { get; set; }

        public WonderlandMagicCascadeExtension(MachineTableDimensions dimensions)
        {
            m_Dimensions = dimensions;
        }

        public bool shouldCascade(CascadingSpinResult results)
        {
            m_Results = results;
            // A cascade happens only when there is at least one line win.
            return results.lineWinsList.Count > 0;
        }

        public List<Vector2> getCascadeSymbolsToCascade(ResultSymbolData[][] resultSet)
        {
            var lineWins = m_Results.lineWinsList;

            var cascadedSymbols = new List<Vector2>();

            foreach (var currLineWin in lineWins)
            {
                foreach (Vector2 vector2D in currLineWin.winningSymbols)
                {
                    // Positions shared by several lines are added once.
                    if (!cascadedSymbols.Contains(vector2D))
                    {
                        cascadedSymbols.Add(vector2D);
                    }

                    if (InExperience)
                    {
                        //Don't forget to add the symbol in the mirror slot of the reel
                        var mirrorSymbol = new Vector2(m_Dimensions.numOfColumns - 1 - vector2D.x, vector2D.y);
                        // Columns are mirrored around the middle: with 5 columns, x = 1 maps to 3,
                        // and the middle x = 2 maps to itself, which this check then skips.
                        if (!cascadedSymbols.Contains(mirrorSymbol))
                        {
                            cascadedSymbols.Add(mirrorSymbol);
                        }
                    }
                }
            }

            return cascadedSymbols;
        }
    }
}
