/*
 * Base MonoBehaviour for a tappable bonus card. Every method here is an empty virtual hook, so
 * subclasses supply the click, reveal, reset and enable behaviour. The bonus controller assigns
 * the shared sprites and subscribes to onCardTouch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia.Bonuses
{
    public class AbstractCard : MonoBehaviour, ICard
    {
        public EventHandler onCardTouch { get; set; }

        public List<Sprite> sprites { get; set; }

        /// <summary>
        /// Subclasses set this on reveal or reset-animation and check it in Enable, so a revealed
        /// card stays untappable.
        /// </summary>
        public bool wasRevealed { get; protected set; }

        public virtual void OnCardClick()
        {
        }

        public virtual void displayReset(Action onAnimationEnd)
        {
        }

        public virtual void Display(TreasureData treasureData, Sprite sprite, Action onAnimationEnd)
        {
        }

        public virtual void Disable()
        {
        }

        public virtual void Enable()
        {
        }

        public virtual void Reset()
        {
        }
    }
}
