using System.Collections.Generic;
using MelriRia;

/// <summary>
/// A machine's pay table, read from its MachineSettings pay table data. The free-spin pay table
/// uses the scatter (free-spin) data and combinations when the settings enable them, else the
/// regular ones.
/// </summary>
public class PayTable : IPayTable
{
	private readonly Dictionary<OddsData.SYMBOLS, List<PayTableValue>> values = new Dictionary<OddsData.SYMBOLS, List<PayTableValue>>();
	private readonly bool isDecimal;

	public CombinationConfiguration combinationConfiguration { get; private set; }
	public int lowPayoutThreshold { get; private set; }
	public int highPayoutThreshold { get; private set; }

	public PayTable(MachineSettings machineSettings, bool isFreeSpinPayTable = false)
	{
		PayTableData data = machineSettings.payTableData;
		isDecimal = data.type == PayTableData.TYPE.DECIMAL;

		SymbolPayData[] pays = (isFreeSpinPayTable && data.useScatterTableData) ? data.scatterData : data.data;
		combinationConfiguration = (isFreeSpinPayTable && data.useScatterCombination) ? data.combinationConfigurationScatter : data.combinationConfiguration;
		if (combinationConfiguration == null)
		{
			combinationConfiguration = new CombinationConfiguration();
		}

		if (pays != null)
		{
			foreach (SymbolPayData pay in pays)
			{
				List<PayTableValue> symbolValues;
				if (!values.TryGetValue(pay.symbolIdentifier, out symbolValues))
				{
					symbolValues = new List<PayTableValue>();
					values.Add(pay.symbolIdentifier, symbolValues);
				}
				long[] payValues = new long[pay.pay.Length];
				for (int i = 0; i < payValues.Length; i++)
				{
					payValues[i] = pay.pay[i];
				}
				symbolValues.Add(new PayTableValue(pay.valueType, payValues));
			}
		}
		setPayoutThresholds();
	}

	/// <summary>
	/// Splits the line pays (bet multipliers of the regular symbols and the wild) in three equal
	/// bands: the low threshold ends the lowest third, the high threshold the middle one.
	/// </summary>
	private void setPayoutThresholds()
	{
		List<long> linePays = new List<long>();
		foreach (KeyValuePair<OddsData.SYMBOLS, List<PayTableValue>> entry in values)
		{
			if (entry.Key == OddsData.SYMBOLS.SCATTER || entry.Key == OddsData.SYMBOLS.BONUS || entry.Key == OddsData.SYMBOLS.JACKPOT || entry.Key == OddsData.SYMBOLS.MYSTERY_BOX)
			{
				continue;
			}
			foreach (PayTableValue value in entry.Value)
			{
				if (value.type != PayTableValue.PayTableValueType.BET_MULTIPLIER)
				{
					continue;
				}
				foreach (long pay in value.values)
				{
					if (pay > 0)
					{
						linePays.Add(toBetMultiple(pay));
					}
				}
			}
		}
		if (linePays.Count == 0)
		{
			return;
		}
		linePays.Sort();
		lowPayoutThreshold = (int)linePays[(linePays.Count - 1) / 3];
		highPayoutThreshold = (int)linePays[(2 * (linePays.Count - 1)) / 3];
	}

	/// <summary>A decimal pay table keeps pays in hundredths of the bet (250 is 2.5 times the bet).</summary>
	private long toBetMultiple(long pay)
	{
		return isDecimal ? pay / 100 : pay;
	}

	public List<PayTableValue> getPaytableValues(OddsData.SYMBOLS symbol)
	{
		List<PayTableValue> symbolValues;
		if (values.TryGetValue(symbol, out symbolValues))
		{
			return symbolValues;
		}
		return new List<PayTableValue>();
	}

	public long getPayTableValue(OddsData.SYMBOLS symbol, PayTableValue.PayTableValueType valueType, int matchIndex)
	{
		foreach (PayTableValue value in getPaytableValues(symbol))
		{
			if (value.type == valueType)
			{
				if (0 <= matchIndex && matchIndex < value.values.Length)
				{
					return value.values[matchIndex];
				}
				return 0;
			}
		}
		return 0;
	}

	public long getBetMultiplierWin(OddsData.SYMBOLS symbol, long bet, int matchIndex)
	{
		long pay = getPayTableValue(symbol, PayTableValue.PayTableValueType.BET_MULTIPLIER, matchIndex);
		if (isDecimal)
		{
			return pay * bet / 100;
		}
		return pay * bet;
	}
}
