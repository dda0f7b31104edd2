using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// One cell of a spin's symbol grid: the item identifier (the symbol's graphic name), its symbol
	/// type as an int (OddsData.SYMBOLS), the other types it also counts as, and the data side
	/// experiences put on it.
	/// </summary>
	public class ResultSymbolData
	{
		public string itemIdentifier;
		public int symbolIdentifier;
		/// <summary>Types the symbol counts as besides its own (e.g. a wild that is also a scatter).</summary>
		public List<OddsData.SYMBOLS> _secondarySymbols;
		public List<ISideExperienceSymbolData> sideExperiences { get; private set; }

		public ResultSymbolData(string itemIdentifier, int symbolIdentifier, List<OddsData.SYMBOLS> secondarySymbols)
		{
			this.itemIdentifier = itemIdentifier;
			this.symbolIdentifier = symbolIdentifier;
			_secondarySymbols = secondarySymbols != null ? new List<OddsData.SYMBOLS>(secondarySymbols) : new List<OddsData.SYMBOLS>();
			sideExperiences = new List<ISideExperienceSymbolData>();
		}

		/// <summary>
		/// True when the symbol is of the given type, as its own type or as one of its secondary types.
		/// </summary>
		public bool IsOfType(OddsData.SYMBOLS symbolType)
		{
			if (symbolIdentifier == (int)symbolType)
			{
				return true;
			}
			return _secondarySymbols != null && _secondarySymbols.Contains(symbolType);
		}

		public void AddSideExperienceData(ISideExperienceSymbolData data)
		{
			sideExperiences.Add(data);
		}

		public void ClearSideExperienceData()
		{
			sideExperiences.Clear();
		}

		/// <summary>
		/// Turns the cell into the symbol the dimensions describe; its side experience data stays.
		/// </summary>
		public void setSymbolDimensions(SymbolDimensions dimensions)
		{
			itemIdentifier = dimensions.itemIdentifier;
			symbolIdentifier = (int)dimensions.symbolIdentifier;
			_secondarySymbols = new List<OddsData.SYMBOLS>(dimensions.secondaryIdentifiers);
		}

		/// <summary>
		/// Turns the cell into the same symbol as another cell; its side experience data stays.
		/// </summary>
		public void setSymbolDimensions(ResultSymbolData other)
		{
			itemIdentifier = other.itemIdentifier;
			symbolIdentifier = other.symbolIdentifier;
			_secondarySymbols = new List<OddsData.SYMBOLS>(other._secondarySymbols);
		}
	}
}
