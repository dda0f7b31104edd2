/*
 * Shows an inbox message with an optional progress bar in place of the claim button's label. While
 * showProgress is true, the claim button is disabled, and setting progress clips the sprite's
 * width and writes a percentage. Turning showProgress off enables the button and restores the
 * message's button text. DisplayMessage resets the display to the no-progress, full-bar state
 * before the base class shows the message.
 */
using UnityEngine;
using System;

namespace MelriRia
{
	public sealed class ProgressInboxMessageDisplay : InboxMessageDisplay {

		[SerializeField]
		GameObject m_FillEdge;
		[SerializeField]
		tk2dClippedSprite m_ProgressSprite;
		public Action OnDestroyed;

		bool m_ShowProgress = true;
		public bool showProgress {
			get { return m_ShowProgress; }
			set {
				if( m_ShowProgress != value ) {
					m_ShowProgress = value;
					claimButton.enabled = !m_ShowProgress;
					if(m_FillEdge) {
						m_FillEdge.SetActive(m_ShowProgress);
					}
					// The text is restored only when both a label and a message exist; m_Message
					// is declared in the base class.
					if(!m_ShowProgress && buttonText && m_Message != null) {
						buttonText.text = m_Message.buttonText;
					}
				}
			}
		}

		float m_Progress = 1;
		public float progress {
			get { return m_Progress; }
			set {
				if(m_ShowProgress) {
					if( m_Progress != value ) {
						// Example: 0.456 is within range, so the clip width becomes 0.456, and the
						// label reads 45% because the cast truncates.
						m_Progress = Mathf.Clamp01( value );
						Rect newRect = m_ProgressSprite.ClipRect;
						newRect.width = m_Progress;
						m_ProgressSprite.ClipRect = newRect;
						buttonText.text = ((int)(m_Progress*100f))+"%";
					}
				} else {
					// While progress is hidden, the bar is drawn at full width and m_Progress is
					// left unchanged.
					Rect newRect = m_ProgressSprite.ClipRect;
					newRect.width = 1;
					m_ProgressSprite.ClipRect = newRect;
				}
			}
		}

		public override void DisplayMessage (InboxMessage message)
		{
			// showProgress is turned off first, so the following progress = 1 takes the full-width
			// branch.
			showProgress = false;
			progress = 1;
			base.DisplayMessage (message);
		}

		void OnDestroy() {
			if(OnDestroyed != null) {
				// Raised when Unity destroys this component or its GameObject.
				OnDestroyed();
			}
		}

	}

}
