using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Every hook of ISideExperienceOnReel doing nothing: the symbols are left as they are, the reel
	/// always animates and its definitions are never recalculated. A reel part derives from it and
	/// overrides only the hooks it uses.
	/// </summary>
	public abstract class SideExperienceOnReelHooks : ISideExperienceOnReel
	{
		public virtual void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MachineSettings machineSettings) { }
		public virtual void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) { }
		public virtual void Reset() { }
		public virtual void OnReelMovementStop(int reelIndex) { }
		public virtual bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex) { return true; }
		public virtual void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult) { }
		public virtual void HandleStripList(List<Symbol> stripList) { }
		public virtual bool shouldRecalculateReelDefinitions(int reelIndex) { return false; }

		/// <summary>Hands each side experience data of the result symbol that has the given type and is a T to link.</summary>
		protected static void LinkSymbolData<T>(ResultSymbolData symbolData, SideExperienceDataType type, Action<T> link) where T : class
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == type)
				{
					T typedData = data as T;
					if (typedData != null)
					{
						link(typedData);
					}
				}
			}
		}
	}
}
