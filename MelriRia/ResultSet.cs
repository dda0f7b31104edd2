/*
 * ResultSet holds one spin's grid as a SymbolsArray, built from item identifier strings resolved
 * through a HeightConfiguration, from symbol types mapped to default identifiers, or from
 * ready-made ResultSymbolData arrays. The grid accessors all read actualSymbolsArray, which stays
 * null until one of the set methods runs, so they throw before that. Side experiences store
 * results at two levels: entries in the result-level list and data attached to individual symbols,
 * and CleanSideExperienceResultData clears both. SymbolsArray trims the grid to the machine's
 * table dimensions, and the cells it returns are the grid's own symbol objects.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One spin's symbol grid plus its bonus, scatter, respin, sack and side-experience results.
	/// </summary>
	public class ResultSet
	{
		/// <summary>
		/// Resolves item identifiers into symbol dimensions for the string and symbol-type setters,
		/// and is handed on to clones.
		/// </summary>
		private HeightConfiguration symbolsConfiguration;
		/// <summary>
		/// Result-level entries; getData searches them in insertion order, and Clone copies the
		/// list but not the entries.
		/// </summary>
		private List<ISideExperienceResultData> sideExperiencesResultData; 
		/// <summary>
		/// Passed to every SymbolsArray this class builds, where it sets the trimmed region read by
		/// side experiences.
		/// </summary>
		private MachineTableDimensions machineTableDimensions;
		/// <summary>
		/// Meaningful only once hasRespin is true; only setRespinForResultSet writes it.
		/// </summary>
		private int numberOfRespins;


        public ResultSet(HeightConfiguration symbolsConfiguration, MachineTableDimensions machineDimensions)
		{
			this.machineTableDimensions = machineDimensions;
			this.symbolsConfiguration = symbolsConfiguration;
			sideExperiencesResultData = new List<ISideExperienceResultData>();
            this.SackWin = null;
		}

        public BonusResult BonusResult
        {
            get;
            set;
        }

        /// <summary>
        /// Starts false, and setRespinForResultSet is the only code here that sets it.
        /// </summary>
        public bool hasRespin { get; private set; }

        public bool hasScatter { get; set; }

        public bool hasBonus { get; set; }

        public int getNumberOfRespins
        {
            get
            {
                return numberOfRespins;
            }
        }

        
        /// <summary>
        /// Each setter replaces it with a new SymbolsArray, so a previously fetched SymbolsArray
        /// keeps pointing at the old grid.
        /// </summary>
        public SymbolsArray actualSymbolsArray { get; private set; }

        /// <summary>
        /// The full grid, including any rows past reelLengths that getResultSymbolsWithinDimensions
        /// leaves out.
        /// </summary>
        public ResultSymbolData[][] actualSymbols
        {
            get 
            { 
                return actualSymbolsArray.resultSymbols;
            }
        }

        /// <summary>
        /// Empty cells become -1, otherwise the symbol identifier.
        /// </summary>
        public int[][] getResultSymbolsIntRepresntation()
        {
            ResultSymbolData[][] symbols = actualSymbols;
            int[][] arr = new int[symbols.Length][];
            for (int i = 0; i < symbols.Length; i++)
            {
                arr[i] = new int[symbols[i].Length];
                for (int j = 0; j < symbols[i].Length; j++)
                {
                    if (symbols[i][j] == null)
                    {
                        arr[i][j] = -1;
                    }
                    else
                    {
                        arr[i][j] = symbols[i][j].symbolIdentifier;
                    }
                }
            }

            return arr;
        }

        
        /// <summary>
        /// Returns the same instance as actualSymbolsArray; visual and actual symbols never differ
        /// here.
        /// </summary>
        public SymbolsArray visualSymbolsArray
        {
            get 
            {
                return this.actualSymbolsArray;
            }
        }

        public ResultSymbolData[][] visualSymbols
        {
            get
            { 
                return actualSymbolsArray.resultSymbols;
            }
        }

        /// <summary>
        /// Runs over the full grid, not just the trimmed region, so data on rows outside the
        /// machine dimensions is cleared too.
        /// </summary>
        public void CleanSideExperienceResultData()
        {
            this.sideExperiencesResultData.Clear();
            for (int x = 0; x < this.actualSymbols.Length; x++)
            {
                for (int y = 0; y < this.actualSymbols[x].Length; y++)
                {
                    // Skips a null cell, like getResultSymbolsIntRepresntation.
                    if (this.actualSymbols[x][y] != null)
                        this.actualSymbols[x][y].ClearSideExperienceData();
                }
            }
        }

        /// <summary>
        /// Returns the first entry of type T, or null when none exists.
        /// </summary>
        public T getData<T>() where T : class, ISideExperienceResultData
        {
            if (sideExperiencesResultData == null || sideExperiencesResultData.Count == 0)
                return default(T);

            return (sideExperiencesResultData.Find(m => m is T) as T);
        }

        public FlyingSackGenerator.SackWin SackWin
        {
            get;
            set;
        }

        public void setActualSymbols(string[][] symbols)
        {
            // Builds new ResultSymbolData objects, so per-symbol side-experience data on the
            // previous grid is not kept.
            actualSymbolsArray = new SymbolsArray(symbols, symbolsConfiguration, machineTableDimensions);
        }

        public void setActualAndVisibleSymbols(string[][] symbols)
        {
            // Same as setActualSymbols, since the visual grid is the actual grid.
            setActualSymbols(symbols);
        }

        public void setResultSymbols(ResultSymbolData[][] symbols)
        {
            // Keeps the caller's arrays and symbol objects without copying; this SymbolsArray has
            // no HeightConfiguration, so UpdateSecondaryIdentifiers on it throws on the first
            // symbol.
            actualSymbolsArray = new SymbolsArray(symbols,machineTableDimensions);
        }

        /// <summary>
        /// Maps each symbol type to its default item identifier, then builds the grid as from
        /// strings.
        /// </summary>
        public void setActualAndVisualBySymbolTypes(int[][] symbols)
        {
            string[][] actualRepresentation;

            actualRepresentation = new string[symbols.Length][];
            for (int i = 0; i < symbols.Length; i++)
            {
                actualRepresentation[i] = new string[symbols[i].Length];
                for (int j = 0; j < symbols[i].Length; j++)
                {
                    // The int is cast straight to the enum, e.g. a value of 3 looks up the default
                    // identifier of the SYMBOLS member whose value is 3.
                    string itemIdentifier = symbolsConfiguration.getDefaultIdentifierForType((OddsData.SYMBOLS)symbols[i][j]);
                    actualRepresentation[i][j] = itemIdentifier;
                }
            }
            setActualSymbols(actualRepresentation);
        }
        
        private int [][] cloneSymbolArray(int[][] arrayToClone)
        {
            var jangedArray = new ArrayList();
            for (int i = 0; i < arrayToClone.Length; i++)
            {
                var newWrapper = new ArrayList();
                for (int y = 0; y < arrayToClone[i].Length; y++)
                {
                    newWrapper.Add(arrayToClone[i][y]);
                }
                 jangedArray.Add(newWrapper.ToArray(typeof(int)));
            }

            return (int [][])(jangedArray.ToArray(typeof(int[])));
        }
        
        /// <summary>
        /// Rebuilds symbols from item identifiers, so per-symbol side-experience data is not
        /// carried over. The side-experience result list is a new list holding the same entries.
        /// </summary>
        public ResultSet Clone()
        {
            ResultSet clonedResultSet = new ResultSet(symbolsConfiguration, machineTableDimensions);
            // A new SackWin built from winAmount and sackType, so changing the clone's sack leaves
            // the original's alone.
            clonedResultSet.SackWin = SackWin != null ? new FlyingSackGenerator.SackWin(SackWin.winAmount,SackWin.sackType) : null;
            
            string[][] nodesToClone;
            nodesToClone = new string[actualSymbols.Length][];
            for (int i = 0; i < actualSymbols.Length; i++)
            {
                nodesToClone[i] = new string[actualSymbols[i].Length];
                for (int j = 0; j < actualSymbols[i].Length; j++)
                {
                    // Null cells stay null strings, and SymbolsArray keeps them as empty
                    // cells.
                    if (actualSymbols[i][j] != null)
                    {
                        nodesToClone[i][j] = actualSymbols[i][j].itemIdentifier;
                    }
                }
            }
            clonedResultSet.setActualSymbols(nodesToClone);
            
          

            // Adding to or removing from either list does not affect the other, but changes to a
            // shared entry show up in both.
            clonedResultSet.sideExperiencesResultData = new List<ISideExperienceResultData>(sideExperiencesResultData);
            // A count of 0 is ignored by the setter, so the clone's hasRespin stays false exactly
            // when the source count is 0.
            clonedResultSet.setRespinForResultSet(numberOfRespins);
            clonedResultSet.hasBonus = this.hasBonus;
            // The same BonusResult instance is shared, not copied.
            clonedResultSet.BonusResult = this.BonusResult;
            clonedResultSet.hasScatter = this.hasScatter;
            return clonedResultSet;
        }

        public override string ToString()
        {
		    string val = string.Empty;
            for (int i = 0; i < actualSymbols.Length; i++)
            {
                for (int j = 0; j < actualSymbols[i].Length ; j++)
                {
                    // Every cell is prefixed by a comma, e.g. a reel holding A and B prints ",A,B"
                    // followed by a newline.
                    val += "," + actualSymbols[i][j].itemIdentifier;
                }
                val += "\n";
            }
            return val;
        }

        public void AddSideExperienceResultData(ISideExperienceResultData sideExperienceResultData)
        {
            // Duplicates of a type are allowed; getData returns the earliest one.
            this.sideExperiencesResultData.Add(sideExperienceResultData);
        }

        public List<ISideExperienceResultData> GetSideExperiencesResultData()
        {
            // Returns the live list, so callers that add or clear entries change this result set
            // directly.
            return sideExperiencesResultData;
        }
        
        public List<ISideExperienceSymbolData> GetSideExperienceSymbolData()
        {
            // Gathers the data attached to each symbol of the full grid, reel by reel and row by
            // row, in one flat list.
            List<ISideExperienceSymbolData> resultSymbolSideExperiences = new List<ISideExperienceSymbolData>();
            this.actualSymbolsArray.getResultSymbolsList().ForEach(symbolData => {
                    resultSymbolSideExperiences.AddRange(symbolData.sideExperiences);
            });
            return resultSymbolSideExperiences;
        }
        
      /// <summary>
      /// Values of 0 or less are ignored, so respin state can only be set, never cleared.
      /// </summary>
      public void setRespinForResultSet(int numberOfRespins)
        {
            if (numberOfRespins > 0)
            {
                this.hasRespin = true;
                this.numberOfRespins = numberOfRespins;
            }
        }

    }

    /// <summary>
    /// Jagged symbol grid indexed [reel][row].
    /// </summary>
    public class SymbolsArray
    {
        /// <summary>
        /// Wraps the caller's array as is; heightConfiguration stays null in this case.
        /// </summary>
        public SymbolsArray(ResultSymbolData[][] resultSymbols,MachineTableDimensions machineTableDimensions)
        {
            this.machineTableDimensions = machineTableDimensions;
            this.resultSymbols = resultSymbols;
        }

        public SymbolsArray(string[][] identifiers,HeightConfiguration symbolConfiguration, MachineTableDimensions machineTableDimensions) 
        {
            this.heightConfiguration = symbolConfiguration;
            this.machineTableDimensions = machineTableDimensions;
            // The new grid has the same jagged shape as identifiers, one array per reel.
            this.resultSymbols = new ResultSymbolData[identifiers.Length][];
            for (int i = 0; i < identifiers.Length; i++)
            {
                this.resultSymbols[i] = new ResultSymbolData[identifiers[i].Length];
                for (int j = 0; j < identifiers[i].Length; j++)
                {
                    // A null identifier leaves its cell null, which is how cloned grids keep their
                    // empty cells.
                    if (identifiers[i][j] == null)
                        continue;
                    SymbolDimensions symbolDimensions = symbolConfiguration.getSymbolDimensionByItemId(identifiers[i][j]);
                    if (symbolDimensions == null)
                    {
                        // Logs only; the next line then throws on the null dimension.
                        LogManager.sharedManager.LogError("could not find dimension for:" + identifiers[i][j]);
                    }
                    // Each symbol gets its numeric type and secondary identifiers from the
                    // dimension looked up by item identifier.
                    resultSymbols[i][j] = new ResultSymbolData(identifiers[i][j], (int)symbolDimensions.symbolIdentifier, symbolDimensions.secondaryIdentifiers);
                }
            }
        }
        public ResultSymbolData[][] resultSymbols { get; private set; }
        private MachineTableDimensions machineTableDimensions;
        private HeightConfiguration heightConfiguration;

       /// <summary>
       /// Copies only the first reelLengths[i] rows of the first numOfColumns reels, e.g. lengths
       /// {3,3,3,3,3} trim a taller grid to 3 rows. Reels beyond numOfColumns stay null in the
       /// result.
       /// </summary>
       public ResultSymbolData[][] getResultSymbolsWithinDimensions()
        {
            ResultSymbolData[][] reelSymbols = new ResultSymbolData[resultSymbols.Length][];
            for (int i = 0; i < machineTableDimensions.numOfColumns; i++)
            {
                // Requires reelLengths[i] to be no more than the reel's length and numOfColumns no
                // more than the number of reels, or the copy throws IndexOutOfRangeException.
                int numOfSymbolsPerReel = machineTableDimensions.reelLengths[i];
                reelSymbols[i] = new ResultSymbolData[numOfSymbolsPerReel];

                for (int j = 0; j < numOfSymbolsPerReel; j++)
                {
                    // Copies the reference, so data a side experience attaches through this
                    // trimmed view lands on the grid's own symbols.
                    reelSymbols[i][j] = resultSymbols[i][j];
                }
            }
            return reelSymbols;
        }

       /// <summary>
       /// Refreshes each symbol's secondary symbols from the current HeightConfiguration; it works
       /// only on grids built from identifiers, which carry that configuration.
       /// </summary>
       public void UpdateSecondaryIdentifiers()
       {
           for (int i = 0; i < resultSymbols.Length; i++)
           {
               for (int j = 0; j < resultSymbols[i].Length; j++)
               {
                   SymbolDimensions symbolDimensions = heightConfiguration.getSymbolDimensionByItemId(resultSymbols[i][j].itemIdentifier);
                   if (symbolDimensions == null)
                   {
                       LogManager.sharedManager.LogError("could not find dimension for:" + resultSymbols[i][j].itemIdentifier);
                   }
                   // A new list copied from the dimension's identifiers, so later edits to a
                   // symbol's list do not change the shared dimension data.
                   resultSymbols[i][j]._secondarySymbols = new List<OddsData.SYMBOLS>(symbolDimensions.secondaryIdentifiers);
               }
           }
       }

        /// <summary>
        /// Covers the full grid and adds null cells as null entries.
        /// </summary>
        public List<ResultSymbolData> getResultSymbolsList()
        {
            List<ResultSymbolData> result = new List<ResultSymbolData>();
            for (int i = 0; i < this.resultSymbols.Length; i++)
            {
                for (int j = 0; j < this.resultSymbols[i].Length; j++)
                {
                    result.Add(this.resultSymbols[i][j]);
                }
            }
            return result;
        }
        /// <summary>
        /// Covers only the trimmed region and skips the null reels past numOfColumns.
        /// </summary>
        public List<ResultSymbolData> getResultSymbolsListWithinDimensions()
        {
            List<ResultSymbolData> result = new List<ResultSymbolData>();
            var arr = getResultSymbolsWithinDimensions();
            for (int i = 0; i < arr.Length; i++)
            {
                for (int j = 0; arr[i] != null && j < arr[i].Length; j++)
                {
                    result.Add(arr[i][j]);
                }
            }
            return result;
        }
    }
}
