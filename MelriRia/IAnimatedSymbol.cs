using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The animation shown over one or more reel symbols (the underlying symbols); it gives a coroutine
	/// for each animation event.
	/// </summary>
	public interface IAnimatedSymbol
	{
		Transform getTransform { get; }
		void Reset();
		AnimatedSymbolFactory.AnimatedSymbolType animationType { get; }
		void addUnderlyingSymbol(Symbol symbol);
		void setResourceRequestString(string resourceString);
		IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, bool soundShouldPlay = true);
		IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, int reelIndex, bool soundShouldPlay = true);
		List<Symbol> underlyingSymbols { get; }
		GameObject AnimationGameObject { get; set; }
		/// <summary>Set by the reel: called when a big animated symbol splits into smaller ones.</summary>
		Action<IAnimatedSymbol> onAnimatedSymbolSplit { get; set; }
	}
}
