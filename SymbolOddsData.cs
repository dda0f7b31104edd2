/// <summary>
/// Weight (probability) of one symbol item on a reel: the symbol's type, its item identifier and
/// the weight.
/// </summary>
public class SymbolOddsData
{
	public OddsData.SYMBOLS symbolIdentifier;
	public string itemIdentifier;
	public int probability;

	/// <summary>The item named after the symbol type, with no weight yet.</summary>
	public SymbolOddsData(OddsData.SYMBOLS symbolIdentifier)
		: this(symbolIdentifier, 0, symbolIdentifier.ToString())
	{
	}

	public SymbolOddsData(OddsData.SYMBOLS symbolIdentifier, int probability, string itemIdentifier)
	{
		this.symbolIdentifier = symbolIdentifier;
		this.probability = probability;
		this.itemIdentifier = itemIdentifier;
	}

	public void Copy(SymbolOddsData other)
	{
		symbolIdentifier = other.symbolIdentifier;
		itemIdentifier = other.itemIdentifier;
		probability = other.probability;
	}
}
