using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Bonuses
{
	/// <summary>
	/// A card of a pick bonus: touched by the player, it reveals the treasure it is given, and is
	/// turned back, enabled, disabled or reset by the bonus.
	/// </summary>
	public interface ICard
	{
		EventHandler onCardTouch { get; set; }
		List<Sprite> sprites { get; set; }
		bool wasRevealed { get; }
		void OnCardClick();
		void displayReset(Action onAnimationEnd);
		void Display(TreasureData treasureData, Sprite sprite, Action onAnimationEnd);
		void Disable();
		void Enable();
		void Reset();
	}
}
