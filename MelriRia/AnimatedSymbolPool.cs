/*
 * Reuses animated-symbol components per animation type instead of building new ones each time.
 * Instantiate asks the factory for the symbol's type. When that type's queue is empty it creates a
 * new GameObject with the matching component, then it dequeues and activates one; the NONE type
 * yields null. Destroy sends objects that carry the pool's marker name back to their queue after
 * Reset and deactivation, and destroys any other object outright. The GameObject name alone links
 * an object to the pool, so a renamed pooled object gets destroyed rather than reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MelriRia {
public class AnimatedSymbolPool {
	/// <summary>
	/// Name given to each GameObject the pool creates; Destroy checks it to choose between
	/// recycling and destroying.
	/// </summary>
	private const string GeneratedSymbolPoolName = "PoolGeneratedSymbolGraphic";

	private Dictionary<AnimatedSymbolFactory.AnimatedSymbolType, Queue<IAnimatedSymbol>> animatedSymbolsPool = 
		new Dictionary<AnimatedSymbolFactory.AnimatedSymbolType, Queue<IAnimatedSymbol>>();

	/// <summary>
	/// Instantiate the specified symbolDimension and machineSettings.
	/// Note: never pass a setting as machineSettingsOverride to this function,
	/// one have to preload the animation info into the pool for such machine settings also
	/// </summary>
	/// <param name="symbolDimension">Symbol dimension.</param>
	/// <param name="machineSettings">Machine settings.</param>
	public IAnimatedSymbol Instantiate (SymbolDimensions symbolDimension, MachineSettings machineSettings ) {
		var animationType = AnimatedSymbolFactory.getAnimationTypeForSymbol(symbolDimension, machineSettings);

		if (animationType != AnimatedSymbolFactory.AnimatedSymbolType.NONE) {

			if (!animatedSymbolsPool.ContainsKey(animationType)) {
				animatedSymbolsPool.Add(animationType, new Queue<IAnimatedSymbol>());
			}

			// A new object is enqueued and then dequeued straight away, so a queue only holds
			// objects that Destroy has returned.
			if (animatedSymbolsPool[animationType].Count == 0) {
				var createdAnimatedSymbol = AddNew(symbolDimension, machineSettings);
				animatedSymbolsPool[animationType].Enqueue(createdAnimatedSymbol);
			}

			var animatedSymbol = animatedSymbolsPool[animationType].Dequeue();
			animatedSymbol.getTransform.gameObject.SetActive(true);
			return animatedSymbol;
		}
		return null;
	}

	private IAnimatedSymbol AddNew (SymbolDimensions symbolDimension, MachineSettings machineSettings ) {
		var newSymbolObject = new GameObject(GeneratedSymbolPoolName);
		var returnedAnimatedSymbol = AnimatedSymbolFactory.addAnimatedSymbolToObject(newSymbolObject, symbolDimension, machineSettings);

		return returnedAnimatedSymbol;
	}

	public void Destroy (IAnimatedSymbol animatedSymbol) {
		if (animatedSymbol.getTransform.gameObject.name == GeneratedSymbolPoolName ) {
			animatedSymbolsPool[animatedSymbol.animationType].Enqueue(animatedSymbol);
			
			// Reset runs after the object is back in its queue, which clears per-use state such as
			// the underlying symbols before the next Instantiate hands it out.
			animatedSymbol.Reset();
			animatedSymbol.getTransform.gameObject.SetActive(false);
		} else {
			GameObject.Destroy(animatedSymbol.getTransform.gameObject);
		}
	}
}
}
