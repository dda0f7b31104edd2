/*
 * Stands in for an animated symbol that never animates: both animation requests return null, and
 * the add, reset and resource calls do nothing. It reports the BLANK type, and unlike the other
 * implementations its underlyingSymbols has a setter and starts out null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia {
public class AnimationlessAnimatedSymbol : MonoBehaviour, IAnimatedSymbol {
	public void addUnderlyingSymbol(Symbol symbol) {}

	public void Reset () {}

	public Transform getTransform { get { return transform; } }

	public AnimatedSymbolFactory.AnimatedSymbolType animationType {
		get {
			return AnimatedSymbolFactory.AnimatedSymbolType.BLANK;
		}
	}

	public void setResourceRequestString (string resourceString) {}

	public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, bool soundShouldPlay = true) { return null; }

	public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, int reelIndex, bool soundShouldPlay = true) { return null; }

	public List<Symbol> underlyingSymbols { get; set;}

	public GameObject AnimationGameObject {get;set;}

	public System.Action<IAnimatedSymbol> onAnimatedSymbolSplit {get;set;}
}
}
