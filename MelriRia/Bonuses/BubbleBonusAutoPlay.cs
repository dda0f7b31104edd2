/*
 * Plays the bubble bonus without a player: every m_TapDelay seconds it picks one bubble at random
 * among the controller's bubbles whose world y is at most 750 and calls its bubbleClick. Awake
 * caches the controller's list and sizes the reusable visible list, so it must run before Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Bonuses {
	[RequireComponent(typeof(BubbleBonusController))
	]
	public class BubbleBonusAutoPlay : MonoBehaviour {

		public float m_TapDelay = 0.2f;

		private BubbleBonusController m_BonusController;
		private List<BubbleHandler> m_Bubbles;
		private List<BubbleHandler> m_VisibleBubbles;

		private float m_TimeSinceLastTap;

		// Use this for initialization
		void Awake () {
			m_BonusController = GetComponent<BubbleBonusController>();
			m_Bubbles = m_BonusController.bubbleList;

			m_VisibleBubbles = new List<BubbleHandler>(m_Bubbles.Count);
		}

		// Use this for initialization
		void Start () {
		}

		private void updateVisibleBubbles()
		{
			m_VisibleBubbles.Clear();
			foreach (var bubble in m_Bubbles)
			{
				if (bubble.transform.position.y <= 750)
				{
					m_VisibleBubbles.Add(bubble);
				}
			}
		}

		private void takeAction()
		{
			updateVisibleBubbles();
			if (m_VisibleBubbles.Count > 0)
			{
				// Random.Range with int bounds excludes the upper bound, so every index from 0 to
				// Count - 1 can be picked.
				BubbleHandler randomBubble = m_VisibleBubbles[UnityEngine.Random.Range(0, m_VisibleBubbles.Count)];
				randomBubble.bubbleClick();
			}
		}
		
		// Update is called once per frame
		void Update () {

			m_TimeSinceLastTap+= Time.deltaTime;

			if (m_TimeSinceLastTap >= m_TapDelay)
			{
				// Resetting to zero drops leftover time, so at most one tap happens per frame,
				// even after a long frame.
				m_TimeSinceLastTap = 0;
				takeAction();
			}
		}

	}
}
