/*
 * Displays challenge details from constructor data, symbol sprite definitions and a resource
 * request tag, and exposes its GameObject.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IChallengeDetailsDisplay
	{
		void Display(ChallengeConstructorData challengeData, SymbolSpritesDefinitions symbolSpriteDefinitions, string resourceRequestTag);
		GameObject getGameObject();
	}
}
