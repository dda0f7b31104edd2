/*
 * Animates cascades by moving the reel's own Symbol objects, never copies, through one GoTweenFlow
 * per call. CascadeAllSymbols first strips leftover children from every symbol, then lifts each
 * symbol above its row and drops it back. CascadeCollapsingSymbols slides survivors down over the
 * burst symbols and recycles each burst symbol as a replacement carrying the next result's
 * identity, dropped in from above. It then rewrites every reel's symbolList so the list order
 * matches the new rows. Completion handlers destroy nothing and only forward OnComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MelriRia;

public class CascadingMatchAnyAnimatorComponent : ICascadingAnimatorComponent 
{
	const float minBetweenCollapseSounds = 0.1f;
	float lastCollapseSoundTime;
	/// <summary>
	/// This default row step holds until CascadeAllSymbols loads the configured one;
	/// CascadeCollapsingSymbols keeps the last value loaded.
	/// </summary>
	float delayStepPerRow = 0.02f;
	float delayStepPerColumn;

	const float minBetweenHitSounds = 0.1f;
	float lastHitSoundTime;

	string resourceRequestTag;

	MachineSettings machineSettings;

	/// <summary>
	/// Scales durations and the row-step part of each delay. It is 0 until set, and at 0 both of
	/// these are 0.
	/// </summary>
	float delayFactor;

	/// <summary>
	/// Added to every collapse tween's start time without the delay factor, so collapse tweens
	/// start at least 0.25 s after play at any speed.
	/// </summary>
	float delayCascadedSymbolsDrop = 0.25f;

	public float setDelayFactor
	{
		set { delayFactor = value; }
	}

	public void setResourceRequestTag(string resourceRequestTag)
	{
		this.resourceRequestTag = resourceRequestTag;
	}
		
	/// <summary>
	/// Strips non-sprite children from every symbol, then moves each real symbol symbolCount rows
	/// above its resting row and tweens it back down. Each reel r waits r column steps, and each
	/// row waits according to its height counted from the bottom. No symbol is hidden or destroyed
	/// here.
	/// </summary>
	public void CascadeAllSymbols (ReelSystem reelSystem, MachineSettings machineSettings, ISpinResult spinResult, Action<Symbol> onSymbolStopped, Action OnComplete)
	{
		
		clearLastSpinAnimations(reelSystem);

		this.machineSettings = machineSettings;
		delayStepPerRow = machineSettings.data.cascadeAnimationSettings.delayPerRow;
		delayStepPerColumn = machineSettings.data.cascadeAnimationSettings.delayPerColumn;

		GoTweenFlow flow = new GoTweenFlow ();
		List<Symbol> animationSymbols = new List<Symbol>();
		for (int r = 0; r < reelSystem.reelsList.Count; r++) 
		{
			Reel reel = reelSystem.reelsList[r];
			for (int symbolCount = reel.symbolList.Count, i = 0; i < symbolCount; i++) 
			{
				Symbol symbol = reel.symbolList [i];

				List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbol.symbolIndex, symbol.dimensions.itemIdentifier);
		
				int indexFromBottom = symbolCount - i;
				// For a 3-row reel with spacing 100, index 2 starts 300 above positionToAdd and
				// falls 300 to the bottom row.
				symbol.transform.position = reel.positionToAdd + new Vector3 (0, reel.yDistanceBetweenSymbols * (indexFromBottom + (symbolCount - 1)), 0);
				float symbolMoveDistance = -1 * (reel.yDistanceBetweenSymbols * symbolCount);
				float symbolDelay = indexFromBottom * delayStepPerRow + r * delayStepPerColumn;
				// Only the delay is scaled here; tweenSymbolDownBy scales the duration separately.
				flow.insert(symbolDelay * delayFactor, tweenSymbolDownBy(symbol, symbolMoveDistance, symbol, 
				    (returningSymbol) => 
				    {
						playCascadeHit();

						if(onSymbolStopped != null)
						{
							onSymbolStopped(returningSymbol);
						}
					})
				);
				animationSymbols.Add(symbol);
			}
		}
		flow.setOnCompleteHandler(
			(tween) =>
			{
				if (OnComplete != null) 
				{
					OnComplete();
				}
			}
		);
		flow.play();
		flow.autoRemoveOnComplete = true;
	}
		

	/// <summary>
	/// Survivors with burst symbols beneath them slide down by that many rows. Burst symbols are
	/// recycled, given the identity of the next result's top rows, placed above the reel and
	/// dropped in. Afterwards each reel's symbolList is rebuilt so that it lists symbols in their
	/// new row order, and the index arithmetic of the next collapse depends on that order.
	/// </summary>
	public void CascadeCollapsingSymbols(ReelSystem reelSystem, MachineSettings machineSettings,ISpinResult previouspSpinResult, ISpinResult nextSpinResult, Action<Symbol> onSymbolStopped, Action OnComplete)
	{
		
		this.machineSettings = machineSettings;
		List<Symbol> symbolsToRemove = new List<Symbol>();
		List<ISideExperienceResultData> results = nextSpinResult.resultSet.GetSideExperiencesResultData();
		foreach(ISideExperienceResultData result in results)
		{
			if(result.type == SideExperienceDataType.CASCADE_MACHINE)
			{	
				var cascadeEx = (CascadeSideExperienceData)result;
				foreach (Vector2 pos in cascadeEx.symbolsToCascade)
				{
					Symbol symbolToCascade = reelSystem.getSymbol((int)pos.x, (int)pos.y);
					symbolsToRemove.Add(symbolToCascade);
				}
			}
		}

		GoTweenFlow flow = new GoTweenFlow ();
		// The per-reel burst count sets how many replacements drop in and how many rows they fall.
		int [] numberOfCollapsedSymbolsInReel = new int[reelSystem.reelsList.Count];

		// Sized to the number of reels, so symbolsToMoveInReel[r] exists for every reel.
		List<Symbol>[] symbolsToMoveInReel =  new List<Symbol>[reelSystem.reelsList.Count];
		for(int i = 0; i < symbolsToMoveInReel.Length; i++) 
		{
			symbolsToMoveInReel[i] =  new List<Symbol>();
		}
			
		for (int r = 0; r < reelSystem.reelsList.Count; r++) 
		{
			Reel reel = reelSystem.reelsList[r];
			for (int s = 0; s < reel.symbolList.Count; s++) 
			{
				Symbol symbol = reel.symbolList [s];
				if (!symbolsToRemove.Contains(symbol)) 
				{
					// Counts burst symbols at index s or later, which lie on this row and below. A
					// symbol with two bursts beneath it moves down two rows.
					int symbolsToRemoveAboveSymbol = 0;
					for(int i = s; i < reel.symbolList.Count; i++)
					{
						Symbol symbolToRemove = reel.symbolList[i];
						if(symbolsToRemove.Contains(symbolToRemove))
						{
							symbolsToRemoveAboveSymbol++;	
						}
					}

					if(symbolsToRemoveAboveSymbol > 0)
					{
						List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbol.symbolIndex, symbol.dimensions.itemIdentifier);
						symbol.transform.position = symbol.transform.position;
						float symbolMoveDistance = -1 * (symbolsToRemoveAboveSymbol * reel.yDistanceBetweenSymbols);
						// With delayPerRow 0.02 and factor 1, this tween starts at 0.25 + 0.02 =
						// 0.27 s. The 0.25 stays unscaled because the multiplication binds before
						// the addition.
						flow.insert(delayCascadedSymbolsDrop + 
						            (delayStepPerRow)* delayFactor , tweenSymbolDownBy(symbol, symbolMoveDistance, symbol,
						    (stoppedSymbol) =>
						    	{
									playCascadeHit();
								})
						);
					}
				}
				else
				{
					// Collected top to bottom; both the replacement loop and the list rebuild read
					// this list in reverse.
					symbolsToMoveInReel[r].Add(symbol);
					playCollapseSound();
					GameObject prefab = ResourceManager.sharedManager.LoadPrefab("smokePuff", resourceRequestTag);
					GameObject smokePuff = (GameObject)GameObject.Instantiate(prefab);
					smokePuff.transform.position = symbol.transform.position;
					numberOfCollapsedSymbolsInReel[r]++;
				}
			}
		}

		// Strips non-sprite children from the burst symbols before they are reused as
		// replacements.
		clearSymbolsForCascade(symbolsToRemove);
		for (int r = 0; r < reelSystem.reelsList.Count; r++) 
		{
			Reel reel = reelSystem.reelsList[r];
			int cascadingSymbols = numberOfCollapsedSymbolsInReel[r];
			if(cascadingSymbols > 0)
			{
				
				for(int s = 0; s < cascadingSymbols; s++)
				{
					int symbolId = nextSpinResult.resultSet.actualSymbols[r][s].symbolIdentifier;

					// Replacement s takes entry (cascadingSymbols-1-s), so the lowest burst symbol
					// becomes row 0. With bursts A at index 1 and B at index 3, s = 0 gets B and s
					// = 1 gets A.
					Symbol symbol = symbolsToMoveInReel[r][(cascadingSymbols-1) - s];
					List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolId, nextSpinResult.resultSet.actualSymbols[r][s].itemIdentifier);
					symbol.setSymbol(symbolId, spriteNames, machineSettings.HEIGHT_CONFIGURATION);

					Vector3 reelPosition = reel.symbolList[0].transform.position;
					// Starts cascadingSymbols - s rows above row 0's position, which has not
					// changed yet because the flow is not playing, and falls cascadingSymbols rows
					// to land on row s.
					symbol.transform.position = reelPosition + new Vector3 (0, reel.yDistanceBetweenSymbols * (cascadingSymbols - s), 0);
					
					float symbolMoveDistance = -1 * (cascadingSymbols * reel.yDistanceBetweenSymbols);

					flow.insert(delayCascadedSymbolsDrop +
					            (1)* delayStepPerRow * delayFactor , tweenSymbolDownBy(symbol, symbolMoveDistance, symbol,
					    (returningSymbol) =>
						{
							playCascadeHit();
						})
					);
				}

				
			}
		}

		for(int i = 0; i < reelSystem.reelsList.Count; i++)
		{
			Reel reel = reelSystem.reelsList[i];

			// Lists the recycled symbols in reverse collection order, then the survivors in their
			// old order. Continuing the A/B case, the new list is B, A, then the survivors, which
			// matches the rows their tweens land on.
			List<Symbol> newReelArray = new List<Symbol>();
			int totalMovedSymbolsOnReel = symbolsToMoveInReel[i].Count;
			for(int j = 0; j < totalMovedSymbolsOnReel; j++)
			{
				newReelArray.Add(symbolsToMoveInReel[i][totalMovedSymbolsOnReel-1 - j]);
			}

			foreach(Symbol s in reel.symbolList)
			{
				if(!symbolsToRemove.Contains(s))
				{
					newReelArray.Add(s);
				}
			}
			reel.symbolList = newReelArray;

		}

		

		flow.setOnCompleteHandler(
			(tween) =>
			{
				
				if (OnComplete != null) 
				{
					OnComplete();
				}
			}
		);
		flow.play();
		flow.autoRemoveOnComplete = true;

	

	}
		
	/// <summary>
	/// Allows one collapse sound per 0.1 s of Time.time; any call inside that window is dropped.
	/// </summary>
	void playCollapseSound()
	{
		if (minBetweenCollapseSounds < Time.time - lastCollapseSoundTime) 
		{
			lastCollapseSoundTime = Time.time;
			SoundManager.sharedManager ().playEffectAndDestroy (ResourceManager.sharedManager.LoadSound("collapse_sound", resourceRequestTag));
		}
	}

	/// <summary>
	/// Uses the same throttle for hits and reads the cached machineSettings, so a Cascade call must
	/// run first. The int overload of Random.Range excludes its upper bound, so index 0 plays
	/// cascade_hit and indices 1..N-1 play the numbered clips.
	/// </summary>
	void playCascadeHit()
	{
		if(minBetweenHitSounds < Time.time - lastHitSoundTime)
		{
			lastHitSoundTime = Time.time;
			int cascadeHitSoundIndex = UnityEngine.Random.Range(0, machineSettings.data.cascadeAnimationSettings.numberOfCascadeHitSounds);
			
			if(0 < cascadeHitSoundIndex)
			{
				string cascadeHitSoundName = string.Format("cascade_hit_{0}", cascadeHitSoundIndex);
				SoundManager.sharedManager().playEffectAndDestroy(ResourceManager.sharedManager.LoadSound(cascadeHitSoundName, resourceRequestTag));
			}
		else
			{
				SoundManager.sharedManager().playEffectAndDestroy(ResourceManager.sharedManager.LoadSound("cascade_hit", resourceRequestTag));
			}
		}
	}

	/// <summary>
	/// Returns an unplayed, relative, snapping vertical tween lasting |yMovement| / 1000 seconds
	/// times delayFactor; a 200-unit slide takes 0.2 s at factor 1.
	/// </summary>
	GoTween tweenSymbolDownBy(Symbol symbol, float yMovement, Symbol symbolToReturn, Action<Symbol> onCompletion)
	{
		GoTweenConfig config = new GoTweenConfig ();
		config.setEaseType(GoEaseType.ExpoIn);
		config.addTweenProperty (new PositionTweenProperty (new Vector3 (0, yMovement, 0), relative: true, snapping: true));
		config.setEaseType(GoEaseType.SineIn);
		float speed = 1000.0f;
		float duration = Mathf.Abs(yMovement) / speed;
		GoTween tween = new GoTween (symbol.gameObject.transform, duration * delayFactor, config, (tween2) => { onCompletion(symbolToReturn); });
		return tween;
	}

	void hideAllSymbols(ReelSystem reelSystem)
	{
		foreach (Reel reel in reelSystem.reelsList) 
		{
			foreach (Symbol symbol in reel.symbolList) 
			{
				symbol.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Activates every child of every symbol and destroys each child not named symbolSprite, so
	/// only the sprite child carries over from the previous spin. Object.Destroy takes effect at
	/// the end of the frame, so the loop keeps walking the same children.
	/// </summary>
	void clearLastSpinAnimations(ReelSystem reelSystem)
	{
		for(int i = 0; i < reelSystem.reelsList.Count; i++)
		{
			foreach(Symbol symbol in reelSystem.reelsList[i].symbolList)
			{
				foreach(Transform child in symbol.gameObject.transform)
				{
					child.gameObject.SetActive(true);
					if(child.gameObject.name != "symbolSprite")
					{
						GameObject.Destroy(child.gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies the same child stripping, but only to the given symbols.
	/// </summary>
	void clearSymbolsForCascade(List<Symbol> symbolsList)
	{
		foreach(Symbol symbol in symbolsList)
		{
			foreach(Transform child in symbol.gameObject.transform)
			{
				child.gameObject.SetActive(true);
				if(child.gameObject.name != "symbolSprite")
				{
					GameObject.Destroy(child.gameObject);
				}
			}
		}
	}
}
