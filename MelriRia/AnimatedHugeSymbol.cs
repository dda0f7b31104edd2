/*
 * Plays the split animation of a symbol that covers more than one reel cell: the large sprite on
 * this object shrinks to nothing while each registered smaller symbol grows from zero scale in its
 * place. Callers register the smaller symbols with addUnderlyingSymbol and set the resource string
 * before asking for an animation, and Start caches the sprite that gets shrunk. Only the split
 * event yields a coroutine, and only once, since willAnimate is never cleared in this class. When
 * the tween flow finishes, onAnimatedSymbolSplit is invoked with this object so its owner can take
 * over the smaller symbols.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia {
[RequireComponent (typeof(tk2dSprite))]
public class AnimatedHugeSymbol : MonoBehaviour, IAnimatedSymbol {

	public GameObject AnimationGameObject {get;set;}

	/// <summary>
	/// Set when the split coroutine is handed out; every later request then returns null, so the
	/// split plays at most once per component.
	/// </summary>
	private bool willAnimate = false;
	
	public Action<IAnimatedSymbol> onAnimatedSymbolSplit {get;set;}
	
	private tk2dSprite spriteToAnimate;
	private string resourceRequestString;

	List<Symbol> _underlyingSymbols = new List<Symbol>();

	public Transform getTransform { get { return transform; } }

	public AnimatedSymbolFactory.AnimatedSymbolType animationType { 
		get { 
			return AnimatedSymbolFactory.AnimatedSymbolType.HUGE;
		}
	}

	public List<Symbol> underlyingSymbols {
		get {
			return _underlyingSymbols;
		}
	}

	public void setResourceRequestString (string resourceString) {
		resourceRequestString = resourceString;
	}

	public void addUnderlyingSymbol (Symbol symbol) {
		_underlyingSymbols.Add(symbol);

	}

	void Start () {
        spriteToAnimate = this.GetComponent<tk2dSprite> ();
	}

	public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, int reelNumber, bool soundsShouldPlay = true) {
		return getAnimationForEvent(animationEvent, true);
	}

	public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, bool soundsShouldPlay = true) {

		if (this.willAnimate) {
			return null;
		}

		switch (animationEvent) {
			case SymbolAnimationEvents.ON_ANIMATED_SYMBOL_SPLIT_INTO_SMALLER_SYMBOLS :
				this.willAnimate = true;
				return hugeSymbolAnimation();
		}

		return null;
	}

	private IEnumerator hugeSymbolAnimation () {
		// The sound is loaded with the string given to setResourceRequestString, so that call has
		// to come before the animation runs.
		SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("hugesymbol_sound", resourceRequestString));

		var tweenFlow = new GoTweenFlow();
		// Timeline: the huge sprite scales to 0 from 0 to 0.5 s with BackIn, then each smaller
		// symbol scales to 1 from 0.5 to 1.0 s with BackOut, a 1 s flow that the
		// WaitForSeconds(1f) below matches.
		tweenFlow.insert(0, tweenSymbolScale(spriteToAnimate.gameObject, 0f, 0.5f, GoEaseType.BackIn));
		foreach (var sym in _underlyingSymbols) {
			tweenFlow.insert(0.5f, tweenSymbolScale(sym.sprite.gameObject, 1f, 0.5f, GoEaseType.BackOut));
			// Smaller symbols are zeroed and then enabled before the flow plays, so they stay
			// invisible until their own tween starts at 0.5 s.
			sym.sprite.gameObject.transform.localScale = new Vector3(0,0);
			sym.sprite.gameObject.SetActive(true);
		}
		tweenFlow.play();
		tweenFlow.setOnCompleteHandler((tween)=>{
			if (onAnimatedSymbolSplit != null) {
				onAnimatedSymbolSplit(this);
			}
		});
	
		tweenFlow.autoRemoveOnComplete = true;
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Builds an unstarted tween that scales x and y to scaleFactor and keeps z at 1; the caller's
	/// flow starts it.
	/// </summary>
	private GoTween tweenSymbolScale (GameObject gameObject, float scaleFactor, float tweenTime, GoEaseType easeType) {
		var tweenConfig = new GoTweenConfig();

		// tween scale
		var scaleProperty= new ScaleTweenProperty(new Vector3(scaleFactor, scaleFactor, 1));
		tweenConfig.addTweenProperty( scaleProperty );
		tweenConfig.setEaseType(easeType);
		
		var tween = new GoTween(gameObject.transform, tweenTime, tweenConfig, (completedTween) =>{
		});
		return tween;
	}

	public void Reset () {
	}

}
}
