/*
 * Plays the wild-path sequence on the reels and calls back when it is done. RunWildPathAnimation
 * sizes a grid of changed cells and then runs one coroutine in three phases. First it replaces
 * each wild-path symbol with a spinning special symbol; then it walks the symbols' swap lists in
 * five steps, turning target cells into wilds; last it waits END_ANIMATION_DELAY and invokes the
 * callback. The two main phases share the list of wild-path symbols collected in the first phase
 * and the grid filled in the second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace MelriRia{
	public class WildPathAnimationController :  MonoBehaviour, IWildPathAnimationController
	{
		public GameObject specialSymbolPrefab;
		public GameObject wildSymbolGlowPrefab;
		public float ANIMATION_DURATION = 2.3f;
		public float END_ANIMATION_DELAY = .1f;
		private List<WildPathSideExperienceSymbolData> wildPathSymbolsList;
		/// <summary>
		/// Indexed [column][row]; a true cell has already been turned into a wild during this run,
		/// so a cell reached by more than one path is animated only once.
		/// </summary>
		private bool[][] wasSymbolChangedArray;
		public AudioClip symbolSpinSound;
		public AudioClip successfulTransformationSound;
		private bool shouldPlaySound = false;
		private const string SUCCESSFUL_TRANSFORMATION_INTERVAL_BLOCK = "successfulTransformation";

		/// <summary>
		/// The grid takes the columns and rows of the first wild-path symbol found; shouldPlaySound
		/// is true only when there is at least one.
		/// </summary>
		private void setDimensions(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData){
			shouldPlaySound = false;
			foreach (WildPathSideExperienceSymbolData dataSet in symbolsSideExperienceData) {
				if (dataSet.isWildPathSymbol) {
					shouldPlaySound = true;
					wasSymbolChangedArray = new bool[dataSet.columns][];
					for (int i = 0; i < dataSet.columns; i++) {
						wasSymbolChangedArray [i] = new bool[dataSet.rows];						
					}
					return;
				}
			}
		}

		public void RunWildPathAnimation(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData, Action onWinEnd){
			wildPathSymbolsList = new List<WildPathSideExperienceSymbolData> ();
			setDimensions (symbolsSideExperienceData);
			StartCoroutine(runMainAnimationRoutine(symbolsSideExperienceData, onWinEnd));
		}

		/// <summary>
		/// With the default values the timing is 2.3 s of special-symbol animation, then 5 × 0.05 s
		/// steps plus 1 s in runWildAnimations, then 0.1 s, so onWinEnd fires about 3.65 s after
		/// the start.
		/// </summary>
		private IEnumerator runMainAnimationRoutine(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData, Action onWinEnd){
			yield return StartCoroutine (runSpecialSymbolsAnimation (symbolsSideExperienceData));
			yield return StartCoroutine (runWildAnimations (symbolsSideExperienceData));
			yield return new WaitForSeconds (END_ANIMATION_DELAY);
			if (onWinEnd != null) {
				onWinEnd ();
			}
		}

		private IEnumerator runSpecialSymbolsAnimation(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData){
			// The spin sound runs in parallel and is not waited on; it starts 0.2 s in.
			StartCoroutine (spinSoundRoutine ());
			foreach (WildPathSideExperienceSymbolData dataSet in symbolsSideExperienceData) {
				if (dataSet.isWildPathSymbol) {
					GameObject wildPathSymbol = Instantiate (specialSymbolPrefab);
					// The replacement is placed 4 units further along z than the original symbol,
					// which stays hidden while the special symbol plays.
					wildPathSymbol.transform.position = dataSet.symbol.transform.position + new Vector3 (0f, 0f, 4f);
					dataSet.symbol.gameObject.SetActive (false);
					dataSet.reelObject.addReelObject (wildPathSymbol);
					CompassSymbolAnimationScript animationScript = wildPathSymbol.GetComponent<CompassSymbolAnimationScript> ();
					animationScript.setSpinAngle (dataSet.degrees);
					StartCoroutine (animationScript.startSymbolAnimation ());
					wildPathSymbolsList.Add (dataSet);
					dataSet.reelObject.addReelObject (wildPathSymbol);
				}
			}
			// This phase waits a fixed ANIMATION_DURATION instead of waiting for each symbol's
			// animation to end.
			yield return new WaitForSeconds (ANIMATION_DURATION);
		}

		private IEnumerator spinSoundRoutine(){
			yield return new WaitForSeconds (0.2f);
			if (shouldPlaySound) {
				SoundManager.sharedManager ().playEffectFromClip (symbolSpinSound);
			}
		}

		private IEnumerator runWildAnimations(List<WildPathSideExperienceSymbolData> symbolsSideExperienceData){
			List<GameObject> symbolsToEnlarge = new List<GameObject> ();
			// Step i handles entry i of every wild-path symbol's swap list, so all paths advance
			// together, one cell per step, 0.05 s apart; entries beyond index 4 are never reached.
			for (int i = 0; i < 5; i++) {
				foreach (WildPathSideExperienceSymbolData wildSymbolData in wildPathSymbolsList) {							
					if (wildSymbolData.wildSwapVectorShouldSwap.Count > i &&
						wildSymbolData.wildSwapVectorShouldSwap [i].shouldTransformToWild) {

						if (successfulTransformationSound != null) {
							SoundManager.sharedManager ().playEffectAndBlockForInterval (successfulTransformationSound, SUCCESSFUL_TRANSFORMATION_INTERVAL_BLOCK, 3f);
						}

						Vector2 symbolToWildSwap = wildSymbolData.wildSwapVectorShouldSwap [i].columnAndRow;
						int columnToSwap = (int)symbolToWildSwap.x;
						int rowToSwap = (int)symbolToWildSwap.y;
						if (!wasSymbolChangedArray [columnToSwap] [rowToSwap]) {
							Symbol symbolToModify = null;
							// Finds the regular symbol at the target cell. If several entries
							// match, the last one is used; a cell with no regular symbol is left
							// unchanged and is not marked.
							foreach (WildPathSideExperienceSymbolData wildStopBlock in symbolsSideExperienceData) {							
								if (wildStopBlock.columnOnReels == columnToSwap 
									&& wildStopBlock.rowOnReels == rowToSwap
									&& !wildStopBlock.isWildPathSymbol) {								
									symbolToModify = wildStopBlock.symbol;
								}
							}
							if (symbolToModify != null) {
								GameObject wildPathSymbol = Instantiate (wildSymbolGlowPrefab);
								wildPathSymbol.transform.position = symbolToModify.transform.position + new Vector3 (0f, 0f, 4f);
								wildPathSymbol.GetComponent<WildSymbolWildPathScript> ().startWildAnimation ();
								// The symbol shrinks to zero width and height over 0.25 s while
								// the glow object plays over it.
								var newScaleAction = symbolToModify.gameObject.transform.scaleTo (0.25f, new Vector3 (0f, 0f, 1), false);
								Go.addTween (newScaleAction);
								symbolsToEnlarge.Add (symbolToModify.gameObject);
								wasSymbolChangedArray [columnToSwap] [rowToSwap] = true;
								wildSymbolData.reelObject.addReelObject (wildPathSymbol);
							}
						}
					}
				}
				yield return new WaitForSeconds (0.05f);
			}
			yield return new WaitForSeconds (1f);
			// After a 1 s pause, every shrunk symbol is tweened back to full size over 0.01 s; the
			// routine ends without waiting for these tweens.
			foreach (GameObject symbol in symbolsToEnlarge) {
				GoTween myScaleP = symbol.transform.scaleTo (.01f, Vector3.one, false);
				Go.addTween (myScaleP);
			}
		}

	}
}
