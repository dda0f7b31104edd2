/*
 * Places sticky wild overlays on symbols marked to become sticky, and keeps them pending over
 * several spins until an experience ends. RunStickySymbolsAnimation first creates the overlays. It
 * then points each matching symbol's animated symbol at its overlay. At the first symbol flagged
 * to end, it hands every pending overlay to that symbol's reel object, stops their particles and
 * clears the list. A state shared with OnSpinEnd decides when particles start. onCompletion is
 * called before the method returns.
 */
using MelriRia;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class JadeDragonStickyController : MonoBehaviour, IStickySymbolAnimator
{
	/// <summary>
	/// NOT_RUNNING until the first overlay is made, FIRST_SPIN until that spin ends, FOLLOW_UP_SPIN
	/// after it, and END_SPIN from the hand-over until the next spin end.
	/// </summary>
	private enum StickyState 
	{
		NOT_RUNNING,
		FIRST_SPIN,
		FOLLOW_UP_SPIN,
		END_SPIN,
	}
	
	[SerializeField] private GameObject m_StickyWildPrefab;
	
	private StickyState currentState = StickyState.NOT_RUNNING;
	
	/// <summary>
	/// Overlays made since the last hand-over. Each keeps its row and column so it can be matched
	/// against later symbol data.
	/// </summary>
	private List<StickySymbolHolder> m_PendingStickyWilds = new List<StickySymbolHolder>(15);
	
	public void RunStickySymbolsAnimation (List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData, System.Action onCompletion)
	{
		foreach (var symbolData in symbolsSideExperienceData)
		{
			if (true == symbolData.shouldBecomeSticky)
			{
				var newSticky = GameObject.Instantiate(m_StickyWildPrefab);
				newSticky.transform.position = symbolData.symbol.transform.position + new Vector3(0,0,4.5f);
				newSticky.transform.parent = transform;
				
				if (currentState == StickyState.NOT_RUNNING)
					currentState = StickyState.FIRST_SPIN;
				
				// Overlays made in a follow-up spin start their particles at once, because
				// OnSpinEnd only starts particles when it leaves FIRST_SPIN.
				if (currentState == StickyState.FOLLOW_UP_SPIN)
					StartParticles(newSticky);
				
				m_PendingStickyWilds.Add(new StickySymbolHolder(newSticky, null, symbolData.row, symbolData.column));
			}
		}	
		
		foreach(var symbolData in symbolsSideExperienceData)
		{
			// Symbols in column 0 keep their own animated symbol even when an overlay sits at
			// their position.
			if (symbolData.column == 0) continue;
			
			foreach(var pendingSticky in m_PendingStickyWilds)
			{
				if (pendingSticky.column == symbolData.column && 
					pendingSticky.row == symbolData.row)
				{
					symbolData.symbol.setAnimatedSymbol(pendingSticky.sticky_sprite.GetComponent<IAnimatedSymbol>());
				}
			}
		}
		
		foreach (var symbolData in symbolsSideExperienceData)
		{
			if (symbolData.shouldEndExperience)
			{
				foreach(var pendingSticky in m_PendingStickyWilds)
				{
					symbolData.reelObject.addReelObject(pendingSticky.sticky_sprite);
				}
				
				foreach(var pendingSticky in m_PendingStickyWilds)
				{
					var particleSystems = pendingSticky.sticky_sprite.GetComponentsInChildren<ParticleSystem>();
					foreach(var ps in particleSystems)
					{
						ps.Stop();
					}
				}
				
				m_PendingStickyWilds.Clear();
				
				// An end with no overlay ever made stays NOT_RUNNING. Otherwise OnSpinEnd later
				// moves END_SPIN back to NOT_RUNNING.
				if (currentState != StickyState.NOT_RUNNING)
					currentState = StickyState.END_SPIN;
				
				break;
			}
		}
		
		onCompletion();
	}
	
	public IEnumerator OnAfterLinesDisplay(StickySymbolsSideExperienceWin win)
	{
		yield break;
	}
	
	public void SetMachineSettings(MachineSettings machineSettings)
	{
	}
	
	public void setReelSystemForAnimation(ReelSystem reelsystem)
	{
	}
	
	private void StartParticles(GameObject objectWithParticles)
	{
		var particleSystems = objectWithParticles.GetComponentsInChildren<ParticleSystem>();
		foreach(var ps in particleSystems)
		{
			ps.Play();
		}
	}
	
	public void OnSpinEnd()
	{
		if (currentState == StickyState.FIRST_SPIN)
		{
			foreach(var pendingSticky in m_PendingStickyWilds)
			{
				StartParticles(pendingSticky.sticky_sprite);
			}
			
			currentState = StickyState.FOLLOW_UP_SPIN;
		}
		
		if (currentState == StickyState.END_SPIN)
		{
			currentState = StickyState.NOT_RUNNING;
		}
	}
}
