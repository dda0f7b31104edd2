using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the thunder cat experience: the weighted feature symbols and the symbol
	/// that pays nothing.
	/// </summary>
	[Serializable]
	public class ThunderCatSideExperienceConfigurations
	{
		public bool hasThunderCatSideExperience;
		public ThunderCatFeatureSymbol[] m_FeatureSymbols = new ThunderCatFeatureSymbol[0];
		public OddsData.SYMBOLS NonPayingSymbol;
	}
}
