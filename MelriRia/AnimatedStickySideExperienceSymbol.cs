/*
 * Starts the sprite animator on this object, and optionally a sound, whenever one of the events in
 * playInEvents arrives through the overload that takes a reel index. It keeps no underlying
 * symbols, resource string or split callback, and those members are empty or return null. The
 * overload without a reel index yields an empty coroutine, so only callers that pass a reel index
 * start the animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia {
public class AnimatedStickySideExperienceSymbol : MonoBehaviour, IAnimatedSymbol {

	public AudioClip symbolSound;

	/// <summary>
	/// Events that start the animation, editable in the inspector and matched by value with
	/// Array.Exists.
	/// </summary>
	public SymbolAnimationEvents[] playInEvents = new SymbolAnimationEvents[]{
		SymbolAnimationEvents.ON_BEFORE_SPIN_ENDED_DURING_FREESPINS,
		SymbolAnimationEvents.ON_LINE_DISPLAY_WIN,
		SymbolAnimationEvents.ON_SPECIAL_WIN_DISPLAY,
		SymbolAnimationEvents.ON_WINNING_LINE_DRAWING};

	public Transform getTransform { get { return transform; } }

	public void Reset() {
	}

	public AnimatedSymbolFactory.AnimatedSymbolType animationType {
		get {
			return AnimatedSymbolFactory.AnimatedSymbolType.STICKY;
		}
	}
	
	public GameObject AnimationGameObject { get; set; }

	public void addUnderlyingSymbol(Symbol symbol) {
	}

	public void setResourceRequestString (string resourceString) {
	}

	public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, bool soundShouldPlay = true) {
		yield break;
	}

	public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, int reelIndex, bool soundShouldPlay = true) {
		if (Array.Exists(playInEvents, m => m == animationEvent)) {
			return runStickyAnimation(soundShouldPlay);
		}
		return null;
	}

	public List<Symbol> underlyingSymbols { get { return null; } }

	public Action<IAnimatedSymbol> onAnimatedSymbolSplit { get {return null;} set {} }

	IEnumerator runStickyAnimation(bool soundShouldPlay) {
		var animator = gameObject.GetComponent<tk2dSpriteAnimator> ();
		animator.Play();
		if (soundShouldPlay) {
			// Uses the same "animatedSymbolSound" key as the sprite-animation symbol, with a 0.5 s
			// interval.
			SoundManager.sharedManager().playEffectAndBlockForInterval(symbolSound, "animatedSymbolSound", 0.5f);
		}
		// Yields a single frame after starting and does not wait for the animator clip to finish.
		yield return null;
	}
}
}
