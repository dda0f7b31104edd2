/*
 * Builds reel strip tables from settings.data.constantReels by copying each definition's symbols
 * into a jagged string array. DEFAULT entries become the default set, FREESPINS entries the
 * scatter set, and CUSTOM entries are stored by name. The lookup methods return these stored
 * arrays themselves, so any writes a caller makes persist in them.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class SerializedConstantReels : IConstantReel
	{
		private string[][] defaultReels;
		private string[][] scatterReels;
		Dictionary<string, string[][]> reels;
		public SerializedConstantReels(MachineSettings settings)
		{
			reels = new Dictionary<string, string[][]> ();
			for (int i = 0; i < settings.data.constantReels.Length; i++) {
				if (settings.data.constantReels [i].type == ConstantReelsDefiniton.ConstantReelsDefinitonType.DEFAULT) {
					defaultReels = BuildReelsArray (settings.data.constantReels [i]);
					// If no FREESPINS entry exists, the scatter set falls back to the default set.
					// A FREESPINS entry seen earlier is kept, and one seen later overrides this
					// fallback.
					if (scatterReels == null)
						scatterReels = defaultReels;
				} else if (settings.data.constantReels [i].type == ConstantReelsDefiniton.ConstantReelsDefinitonType.FREESPINS) {
					scatterReels = BuildReelsArray (settings.data.constantReels [i]);
				} else if (settings.data.constantReels [i].type == ConstantReelsDefiniton.ConstantReelsDefinitonType.CUSTOM) {
					// Dictionary.Add throws if two CUSTOM entries share a name.
					reels.Add (settings.data.constantReels [i].name, BuildReelsArray (settings.data.constantReels [i]));
				}
			}
		}
		public static string[][] BuildReelsArray(ConstantReelsDefiniton def)
		{
			string[][] reels = new string[def.reels.Length] [];
			for (int i = 0; i < def.reels.Length; i++) {
				reels [i] = new string[def.reels [i].symbols.Length];
				for (int q = 0; q < def.reels [i].symbols.Length; q++) {
					reels [i] [q] = def.reels [i].symbols [q];
				}
			}
			return reels;
		}

		public string [][] getScatterConstantReelsDefinitions()
		{
			return scatterReels;
		}

		public string[][] getConstantReelsDefinitions(string tag)
		{
			// A null tag selects the default set; any other tag must be a CUSTOM name, or the
			// indexer throws KeyNotFoundException.
			if (tag == null) {
				return defaultReels;
			}
			return reels [tag];
		}
	}
}
