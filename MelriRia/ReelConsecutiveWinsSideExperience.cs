using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Reel part of the consecutive wins experience: a symbol the streak turned wild shows the wild
	/// animation of the symbol it was (the machine's "&lt;symbol&gt;_wildAnimation" prefab) over it,
	/// moving with it, until the reel loads its next result.
	/// </summary>
	public class ReelConsecutiveWinsSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;
		private List<GameObject> m_WildAnimations = new List<GameObject>();

		public ReelConsecutiveWinsSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<ConsecutiveWinsSideExperienceSymbolData>(symbolData, SideExperienceDataType.CONSECUTIVE_WINS, typedData =>
			{
				GameObject prefab = ResourceManager.sharedManager.LoadPrefab(typedData.originalSymbol + "_wildAnimation", m_ResourceRequestTag);
				GameObject wildAnimation = (GameObject)Object.Instantiate(prefab);
				wildAnimation.transform.position = symbol.transform.position;
				wildAnimation.transform.parent = symbol.transform;
				m_WildAnimations.Add(wildAnimation);
			});
		}

		public override void Reset()
		{
			foreach (GameObject wildAnimation in m_WildAnimations)
			{
				Object.Destroy(wildAnimation);
			}
			m_WildAnimations.Clear();
		}
	}
}
