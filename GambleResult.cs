using MelriRia;

/// <summary>
/// Outcome of a gamble: the stake and what it paid back (0 when lost).
/// </summary>
public class GambleResult : IGambleResult
{
	public long winAmount { get; set; }
	public long bet { get; set; }
}
