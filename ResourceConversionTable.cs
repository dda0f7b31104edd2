using System.Collections.Generic;

/// <summary>
/// Request tags whose assets live under another tag. A machine that reuses another machine's
/// content maps its tag to a pair: Key is the tag to load from, Value is the suffix added to each
/// prefab name (so "reels" asked for under the machine becomes "reels" + Value under Key). Sounds
/// have their own table, which only swaps the tag. A tag absent from a table is used as it is.
/// </summary>
public static class ResourceConversionTable
{
	public static readonly Dictionary<string, KeyValuePair<string, string>> machineTagToAssetPrefixTable = new Dictionary<string, KeyValuePair<string, string>>();

	public static readonly Dictionary<string, string> soundRequestTagConversionTable = new Dictionary<string, string>();
}
