using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the symbol swapping data of its result symbol.
	/// </summary>
	public class ReelSymbolSwappingSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelSymbolSwappingSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<SymbolSwappingSideExperienceSymbolData>(symbolData, SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reelObject = m_Reel;
				if (typedData.shouldChangeSymbol && typedData.swappingMethod != e_swappingMethod.SINGULAR)
				{
					typedData.swappingSymbol = createSwappingSymbol(symbol);
				}
			});
		}

		/// <summary>
		/// Puts a copy of the shown symbol (the machine's "SwappingSymbol" prefab) over it, moving
		/// with the reel, so the animation can fade the old symbol away over the new one. The
		/// animation controller destroys it when done.
		/// </summary>
		private GameObject createSwappingSymbol(Symbol symbol)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("SwappingSymbol", m_ResourceRequestTag);
			if (prefab == null)
			{
				return null;
			}
			GameObject swappingSymbol = (GameObject)Object.Instantiate(prefab);
			swappingSymbol.transform.position = symbol.transform.position;
			tk2dSprite swappingSprite = swappingSymbol.GetComponent<tk2dSprite>();
			if (swappingSprite != null && symbol.graphicsNode != null && swappingSprite.Collection != null
				&& swappingSprite.Collection.spriteExists(symbol.spriteName))
			{
				swappingSprite.SetSprite(symbol.spriteName);
			}
			if (m_Reel != null)
			{
				swappingSymbol.transform.parent = m_Reel.transform;
			}
			return swappingSymbol;
		}
	}
}
