/*
 * Shows a sprite animation in place of one or more symbols by loading a prefab named after the
 * first underlying symbol's sprite and parenting it under this object. The prefab is loaded on the
 * first animation request, so addUnderlyingSymbol and setResourceRequestString must be called
 * before that. Reset clears the symbols, destroys the loaded instance and allows a fresh load. A
 * SymbolAnimationConfigurations component on the prefab, when present, decides which events play
 * and whether a running clip may restart; without it only the winning-line and special-win events
 * play. Each play hides the underlying symbol sprites, starts the animator and may play the
 * prefab's sound.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

namespace MelriRia {
public class AnimatedSymbolWithSpriteAnimation : MonoBehaviour, IAnimatedSymbol {

	List<Symbol> _underlyingSymbols = new List<Symbol>();

	private GameObject _animationObj;
	private string _resourceRequestString = string.Empty;

	/// <summary>
	/// Guards the one-time prefab load and stays true even when no prefab was found, so a missing
	/// prefab is not looked up again until Reset.
	/// </summary>
	private bool wasInstantiated = false;

	private SymbolAnimationConfigurations symbolAnimationConfigurations;

	/// <summary>
	/// Overwritten from the prefab's configuration during the load; the inspector values apply only
	/// when the prefab has no configuration.
	/// </summary>
	public bool canInterruptAnimation = false;
	public float interruptTimeThreshold = 0.5f;

	public GameObject AnimationGameObject {get;set;}

	public Action<IAnimatedSymbol> onAnimatedSymbolSplit {get;set;}
	public List<Symbol> underlyingSymbols {
		get {
			return _underlyingSymbols;
		}
	}

	public AnimatedSymbolFactory.AnimatedSymbolType animationType { 
		get { 
			return AnimatedSymbolFactory.AnimatedSymbolType.SPRITE_ANIMATION;
		}
	}

	public Transform getTransform { get { return transform; } }

	public void Reset () {
		underlyingSymbols.Clear();
		Destroy(_animationObj);
		wasInstantiated = false;
	}

	private void Instantiate () {
		if (!wasInstantiated) {
			var meshRenderer = this.GetComponent<MeshRenderer>();
			if (meshRenderer != null) {
				// Hides this object's own rendered graphic so only the loaded animation is
				// visible.
				meshRenderer.enabled = false;
			}
			wasInstantiated = true;

			// Reads the first symbol, so at least one symbol must be added before the first
			// request; a sprite named cherry loads cherry_symbol_spriteAnimationPrefab.
			var symbolName = _underlyingSymbols[0].GetGraphicsNodeSpriteName();
			string symbolAnimationPrefabName = symbolName + "_symbol_spriteAnimationPrefab";
			GameObject symbolAnimationPrefab = ResourceManager.sharedManager.LoadPrefab(symbolAnimationPrefabName, _resourceRequestString);
			
			if( symbolAnimationPrefab != null ) {
				_animationObj = GameObject.Instantiate ( symbolAnimationPrefab ) as GameObject;
				_animationObj.transform.parent = gameObject.transform;
				_animationObj.transform.localPosition = new Vector3(0,0,-0.1f);	// depth checker for sprite animation
				_animationObj.transform.localRotation = Quaternion.Euler(Vector3.zero);

				var animator = _animationObj.GetComponent<tk2dSpriteAnimator>();
				symbolAnimationConfigurations = _animationObj.GetComponent<SymbolAnimationConfigurations>();

				if (symbolAnimationConfigurations != null) {
					canInterruptAnimation = symbolAnimationConfigurations.canInterruptAnimation;
					interruptTimeThreshold = symbolAnimationConfigurations.interruptTimeThreshold;
				}
				// Keeps the clip from starting when the prefab is created; it plays only once
				// spriteAnimationCoroutine runs.
				animator.playAutomatically = false;
			}
		}		
	}

	void Update () {

	}


	public void addUnderlyingSymbol (Symbol symbol) {
		_underlyingSymbols.Add(symbol);
	}

	public void setResourceRequestString (string resourceString) {
		_resourceRequestString = resourceString;
	}

	public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, bool soundShouldPlay = true) {
		// Treats the request as reel 0, which lets the sound condition in spriteAnimationCoroutine
		// pass.
		return getAnimationForEvent(animationEvent, 0, soundShouldPlay);
	}
	
	public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, int reelNumber, bool soundShouldPlay = true) {
		Instantiate();

		// If the prefab is missing, _animationObj stays null and every request returns null.
		if (_animationObj == null) {
			return null;
		}

		IEnumerator animControllerEnum = null;

		if (symbolAnimationConfigurations != null) {
			if (symbolAnimationConfigurations.SymbolAnimationEventsList.Contains(animationEvent)) {
				animControllerEnum = spriteAnimationCoroutine(reelNumber, soundShouldPlay);
			}
		} else if ((animationEvent == SymbolAnimationEvents.ON_WINNING_LINE_DRAWING) ||
			(animationEvent == SymbolAnimationEvents.ON_SPECIAL_WIN_DISPLAY)) {
			animControllerEnum = spriteAnimationCoroutine(reelNumber, soundShouldPlay);
		}

		return animControllerEnum as IEnumerator;
	}

	IEnumerator spriteAnimationCoroutine(int reelNumber, bool soundShouldPlay) {
		foreach(var symbol in _underlyingSymbols) {
			symbol.sprite.gameObject.SetActive(false);
		}

		var animator = _animationObj.GetComponent<tk2dSpriteAnimator>();
		// Restart rule, with interruption allowed and a 0.5 s threshold: a clip 0.7 s in is
		// stopped and reset before Play, while a clip 0.3 s in is left as it is.
		if (animator.Playing && canInterruptAnimation) {
			// animation is playing and can be interrupted
			if(animator.ClipTimeSeconds > interruptTimeThreshold) {
				// animation is already playig for more than threshold time
				// stop it, play again
				animator.StopAndResetFrame();
			}
		}

		animator.Play();

		var soundholder = _animationObj.GetComponent<SoundHolder>();
		if (soundholder != null && soundholder.sound != null) {
			// Sound plays on reel 0 when sound is allowed, or on any reel when the holder forces
			// it; reel 2 with soundShouldPlay true stays silent unless forcePlayOnWin is set.
			if (((soundShouldPlay) && (reelNumber == 0)) || soundholder.forcePlayOnWin) {
				SoundManager.sharedManager().playEffectAndBlockForInterval(soundholder.sound, "animatedSymbolSound", soundholder.blockInterval);
			}
		}

		// Sets the clip that Play just selected to play through once.
		animator.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;

		yield break;
	}

}
}
