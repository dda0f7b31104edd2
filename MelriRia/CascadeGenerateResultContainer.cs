/*
 * Holds a grid of ResultSymbolData together with a separate list of ResultSymbolData.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class CascadeGenerateResultContainer
    {
        public ResultSymbolData[][] resultSymbols;
        public List<ResultSymbolData> cascadedSymbols;
    }
}
