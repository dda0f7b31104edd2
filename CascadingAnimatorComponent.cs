/*
 * Drives cascade animations on a reel system by building one GoTweenFlow per call and inserting
 * one tween per moving symbol at a computed start time. CascadeAllSymbols hides every real symbol
 * and drops a temporary copy of each one onto its row. CascadeCollapsingSymbols bursts the symbols
 * named by cascade side-experience results, slides copies of the survivors down over the gaps, and
 * drops new symbols in from above. In both methods the flow's completion handler destroys every
 * temporary copy before it invokes OnComplete. Both methods cache machineSettings, which the hit
 * sound reads later, and every delay and tween duration is multiplied by the factor set through
 * setDelayFactor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MelriRia;

public class CascadingAnimatorComponent : ICascadingAnimatorComponent 
{
	/// <summary>
	/// Minimum gap, measured in Time.time seconds, between two collapse sounds; playCollapseSound
	/// compares against lastCollapseSoundTime.
	/// </summary>
	const float minBetweenCollapseSounds = 0.1f;
	float lastCollapseSoundTime;
	/// <summary>
	/// This default row step holds until CascadeAllSymbols loads the configured value.
	/// CascadeCollapsingSymbols never reloads it, so it keeps whatever the last full cascade set.
	/// </summary>
	float delayStepPerRow = 0.02f;
	/// <summary>
	/// Only CascadeAllSymbols reads this per-reel step: reel r starts r steps later than reel 0.
	/// </summary>
	float delayStepPerColumn;

	const float minBetweenHitSounds = 0.1f;
	float lastHitSoundTime;

	string resourceRequestTag;

	MachineSettings machineSettings;

	/// <summary>
	/// Scales every start delay and every tween duration. It stays 0 until setDelayFactor is
	/// assigned, and at 0 all delays and durations are 0.
	/// </summary>
	float speedFactor;

	public float setDelayFactor
	{
		set { speedFactor = value; }
	}

	public void setResourceRequestTag(string resourceRequestTag)
	{
		this.resourceRequestTag = resourceRequestTag;
	}
		
	/// <summary>
	/// For each result symbol, builds a falling copy with the same index and sprite, starts it
	/// symbolCount rows above its resting row and tweens it down by symbolCount rows. Only the
	/// copies move. The originals stay inactive in this method and are handed to onSymbolStopped as
	/// each copy lands.
	/// </summary>
	public void CascadeAllSymbols (ReelSystem reelSystem, MachineSettings machineSettings, ISpinResult spinResult, Action<Symbol> onSymbolStopped, Action OnComplete)
	{
		this.machineSettings = machineSettings;
		delayStepPerRow = machineSettings.data.cascadeAnimationSettings.delayPerRow;
		delayStepPerColumn = machineSettings.data.cascadeAnimationSettings.delayPerColumn;
		
		hideAllSymbols(reelSystem);
		GoTweenFlow flow = new GoTweenFlow ();
		List<Symbol> animationSymbols = new List<Symbol>();
		for (int r = 0; r < reelSystem.reelsList.Count; r++) 
		{
			reelSystem.reelsList[r].removeNonResultReelObjects();

			Reel reel = reelSystem.reelsList[r];
			// symbolCount is read once before the loop and is used for the loop bound, the start
			// height and the drop distance.
			for (int symbolCount = reel.symbolList.Count, i = 0; i < symbolCount; i++) 
			{
				Symbol symbol = reel.symbolList [i];
				Symbol fallingCopy = reelSystem.InstantiateSymbol(resourceRequestTag);
				List<string> spriteNames = new List<string> {symbol.spriteName};
				fallingCopy.setSymbol((int)symbol.symbolIndex, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
				reel.setCascadeSymbolWithSideExperiences(fallingCopy,null, spriteNames, machineSettings);
				int indexFromBottom = symbolCount - i;
				// Starts each copy symbolCount rows above its resting row. With 3 symbols at a
				// spacing of 100, the top one (index 0) starts at 500 and lands at 200 after moving
				// down 300.
				fallingCopy.transform.position = reel.positionToAdd + new Vector3 (0, reel.yDistanceBetweenSymbols * (indexFromBottom + (symbolCount - 1)), 0);
				float symbolMoveDistance = -1 * (reel.yDistanceBetweenSymbols * symbolCount);
				// Lower rows start first, because indexFromBottom is 1 for the last list entry and
				// symbolCount for index 0. With delayPerRow 0.02 and delayPerColumn 0.1, the top
				// symbol of reel 2 in a 3-row reel waits 3*0.02 + 2*0.1 = 0.26 s before the speed
				// factor is applied.
				float symbolDelay = indexFromBottom * delayStepPerRow + r * delayStepPerColumn;
				symbolDelay *= speedFactor;
				// The tween moves the copy, but the callback receives the original symbol, so
				// listeners get the real result symbol rather than the temporary one.
				flow.insert(symbolDelay, tweenSymbolDownBy(fallingCopy, symbolMoveDistance, symbol, 
				    (returningSymbol) => 
				    {
						playCascadeHit();

						if(onSymbolStopped != null)
						{
							onSymbolStopped(returningSymbol);
						}
					})
				);
				animationSymbols.Add(fallingCopy);
			}
		}
		// Runs once, after the last inserted tween ends. Destroying the copies here, and not as
		// each one lands, keeps every copy on screen until the whole flow is done.
		flow.setOnCompleteHandler(
			(tween) =>
			{
				foreach(Symbol symbol in animationSymbols)
				{
					reelSystem.DestroySymbol(symbol.gameObject);
				}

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
	/// Works in three passes: mark the symbols to burst, animate the survivors and the bursts, then
	/// drop replacements from above. Survivors and replacements move as fresh copies while the real
	/// symbols are hidden. This method does not change reel.symbolList and does not call
	/// onSymbolStopped.
	/// </summary>
	public void CascadeCollapsingSymbols(ReelSystem reelSystem, MachineSettings machineSettings,ISpinResult previouspSpinResult, ISpinResult nextSpinResult, Action<Symbol> onSymbolStopped, Action OnComplete)
	{
		this.machineSettings = machineSettings;
		List<Symbol> symbolsToRemove = new List<Symbol>();
		// Only CASCADE_MACHINE entries contribute, and the x and y of each listed position go to
		// getSymbol.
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
		List<Symbol> animationSymbols = new List<Symbol>();
		int [] numberOfCollapsedSymbolsInReel = new int[reelSystem.reelsList.Count];
		for (int r = 0; r < reelSystem.reelsList.Count; r++) 
		{
			Reel reel = reelSystem.reelsList[r];
			for (int s = 0; s < reel.symbolList.Count; s++) 
			{
				Symbol symbol = reel.symbolList [s];
				if (!symbolsToRemove.Contains(symbol)) 
				{
					// Counts marked symbols from index s to the end of the list, which sit on this
					// row and below, because higher indices are lower on screen. In a 4-row reel
					// with row 2 marked, rows 0 and 1 each count 1 and drop one row, while row 3
					// counts 0 and stays put.
					int symbolsToRemoveAboveSymbol = 0;
					for(int i = s; i < reel.symbolList.Count; i++)
					{
						Symbol symbolToRemove = reel.symbolList[i];
						if(symbolsToRemove.Contains(symbolToRemove))
						{
							symbolsToRemoveAboveSymbol++;	
						}
					}

					// Only a survivor with a gap beneath it gets a moving copy; the other
					// survivors are left untouched.
					if(symbolsToRemoveAboveSymbol > 0)
					{
						int moveRowsFactor = 1;
						Symbol symbolToMove = reelSystem.InstantiateSymbol(resourceRequestTag);
						List<string> spriteNames = new List<string> {symbol.spriteName};
						symbolToMove.setSymbol((int)symbol.symbolIndex, spriteNames, machineSettings.HEIGHT_CONFIGURATION);
						symbolToMove.transform.position = symbol.transform.position;
						animationSymbols.Add(symbolToMove);
					
						reel.setCascadeSymbolWithSideExperiences(symbolToMove,null, spriteNames, machineSettings);

						float symbolMoveDistance = -1 * (symbolsToRemoveAboveSymbol * reel.yDistanceBetweenSymbols);
					
						// moveRowsFactor is fixed at 1, so every collapse tween starts at the same
						// moment: one row step scaled by the speed factor.
						flow.insert(moveRowsFactor*(delayStepPerRow) * speedFactor , tweenSymbolDownBy(symbolToMove, symbolMoveDistance, symbol,
						    (stoppedSymbol) =>
						    	{
									playCascadeHit();
								})
						);
						// The original is hidden at once, so only the moving copy is visible
						// during the slide.
						symbol.gameObject.SetActive(false);
					}
				}
				else
				{
					playCollapseSound();
					GameObject prefab = ResourceManager.sharedManager.LoadPrefab("smokePuff", resourceRequestTag);
					GameObject smokePuff = (GameObject)GameObject.Instantiate(prefab);
					smokePuff.transform.position = symbol.transform.position;
					// The per-reel burst count sets both how many replacements the reel gets and
					// how many rows they fall.
					numberOfCollapsedSymbolsInReel[r]++;
				}
			}
		}
		for (int r = 0; r < reelSystem.reelsList.Count; r++) 
		{
			Reel reel = reelSystem.reelsList[r];
			int cascadingSymbols = numberOfCollapsedSymbolsInReel[r];
			if(cascadingSymbols > 0)
			{
				for(int s = 0; s < cascadingSymbols; s++)
				{
					// Replacements take the first cascadingSymbols entries of the next result for
					// this reel. Replacement s starts cascadingSymbols - s rows above row 0 and
					// falls cascadingSymbols rows. With 2 bursts, s = 0 starts two rows up and
					// lands on row 0, and s = 1 starts one row up and lands on row 1.
					int symbolId = nextSpinResult.resultSet.actualSymbols[r][s].symbolIdentifier;
					int moveRowsFactor = 1;
					Symbol symbol = reelSystem.InstantiateSymbol(resourceRequestTag);
					List<string> spriteNames = machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolId, nextSpinResult.resultSet.actualSymbols[r][s].itemIdentifier);
					MelriRia.ResultSymbolData resultSymbolData = nextSpinResult.resultSet.actualSymbols[r][s];
					symbol.setSymbol(symbolId, spriteNames, machineSettings.HEIGHT_CONFIGURATION);

					reel.setCascadeSymbolWithSideExperiences(symbol, resultSymbolData, spriteNames, machineSettings);
					// Row 0 still has its pre-animation position here, because the flow has not
					// been played yet.
					Vector3 reelPosition = reel.symbolList[0].transform.position;
					symbol.transform.position = reelPosition + new Vector3 (0, reel.yDistanceBetweenSymbols * (cascadingSymbols - s), 0);
					animationSymbols.Add(symbol);
					
					float symbolMoveDistance = -1 * (cascadingSymbols * reel.yDistanceBetweenSymbols);

					flow.insert(moveRowsFactor *(delayStepPerRow)* speedFactor , tweenSymbolDownBy(symbol, symbolMoveDistance, symbol,
					    (returningSymbol) =>
						{
							playCascadeHit();
						})
					);
				}
			}
		}

		foreach(Symbol symbol in symbolsToRemove)
		{
			symbol.gameObject.SetActive(false);
		}
	
		flow.setOnCompleteHandler(
			(tween) =>
			{
				foreach(Symbol symbol in animationSymbols)
				{
					reelSystem.DestroySymbol(symbol.gameObject);
				}
				animationSymbols.Clear();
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
	/// Plays at most one collapse sound per 0.1 s window, so many bursts in one frame give a single
	/// sound. Calls at 1.00, 1.05 and 1.12 s would sound only at 1.00 and 1.12.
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
	/// Throttled in the same way as collapse sounds. It reads the cached machineSettings, so a
	/// Cascade call must come first. The int overload of Random.Range excludes its upper bound, so
	/// with N sounds the index is 0..N-1: 0 plays cascade_hit and any other k plays cascade_hit_k.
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
	/// Builds a relative, snapping vertical move whose length is the distance divided by 1000 units
	/// per second, then scaled by speedFactor; a 300-unit drop takes 0.3 s at factor 1. The tween
	/// is returned unplayed so the caller can insert it into a flow, and on completion it reports
	/// symbolToReturn rather than the symbol it moved.
	/// </summary>
	GoTween tweenSymbolDownBy(Symbol symbol, float yMovement, Symbol symbolToReturn, Action<Symbol> onCompletion)
	{
		GoTweenConfig config = new GoTweenConfig ();
		config.setEaseType(GoEaseType.ExpoIn);
		config.addTweenProperty (new PositionTweenProperty (new Vector3 (0, yMovement, 0), relative: true, snapping: true));
		config.setEaseType(GoEaseType.SineIn);
		float speed = 1000.0f;
		float duration = Mathf.Abs(yMovement) / speed;
		GoTween tween = new GoTween (symbol.gameObject.transform, duration * speedFactor, config, (tween2) => { onCompletion(symbolToReturn); });
		return tween;
	}

	/// <summary>
	/// Deactivates every symbol on every reel before the full drop begins.
	/// </summary>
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

}
