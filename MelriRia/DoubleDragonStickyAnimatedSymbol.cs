/*
 * Gives the sticky dragon item an animated-symbol face: most interface members are empty or return
 * null. Only the overload of getAnimationForEvent that takes a reel index does any work. It starts
 * a coroutine that plays the sprite animator and, when a frame is assigned, holds the frame
 * shifted along z for one second.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	[RequireComponent(typeof(tk2dSpriteAnimator))]
	public class DoubleDragonStickyAnimatedSymbol : MonoBehaviour, IAnimatedSymbol
	{
		[SerializeField]
		private tk2dSpriteAnimator m_SymbolAnimator;
		[SerializeField]
		private tk2dSprite 			m_Frame;
		private bool 				m_IsAnimatiing;

		public AnimatedSymbolFactory.AnimatedSymbolType animationType
		{
			get
			{
				return AnimatedSymbolFactory.AnimatedSymbolType.DOUBLE_DRAGON_STICKY;
			}
		}

		public Transform getTransform
		{
			get
			{
				return transform;
			}
		}

		public void Reset() {}

		public void addUnderlyingSymbol(Symbol symbol) {}
		public void setResourceRequestString(string resourceString) {}

		public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, bool soundShouldPlay = true)
		{
			yield break;
		}

		public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, int reelIndex, bool soundShouldPlay = true)
		{
			// The animation runs as a separate coroutine on this component, so the enumerator
			// handed back ends at once and a caller yielding on it does not wait for the
			// animation.
			StartCoroutine(animation());
			yield break;
		}

		public List<Symbol> underlyingSymbols { get { return null; } }
		public GameObject AnimationGameObject { get { return null; } set {} }

		public Action<IAnimatedSymbol> onAnimatedSymbolSplit { get { return null; } set {} }

		private IEnumerator animation()
		{
			m_SymbolAnimator.Play();
			if (m_Frame != null)
			{
				// Translate works in local space by default. The +0.2 here and the -0.2 after one
				// second cancel out, returning the frame to its starting z.
				m_Frame.transform.Translate(new Vector3(0, 0, 0.2f));
				yield return new WaitForSeconds(1f);
				m_Frame.transform.Translate(new Vector3(0, 0, -0.2f));
			}
		}
	}
}
