/*
 * Help overlay that fades its sprite in on Awake and on Show. It closes itself by simulating a
 * button click after m_WaitDuration (3 s by default), and on close it fades out over 0.4 s before
 * raising OnClose.
 */
using UnityEngine;
using TMPro;

namespace MelriRia{
	public class WonderlandMagicSideBarInstructionsScreen : MonoBehaviour {

		[SerializeField]
		SpriteRenderer m_Sprite;

		[SerializeField]
		float m_WaitDuration = 3f;

		public tk2dUIItem button;
		public System.Action OnClose;
		

		void Awake() {
			FadeIn ();
			button.OnClick += onClose;
		}

		public void Show() {
			FadeIn ();

			StartCoroutine(Tools.waitRoutine(m_WaitDuration, delegate {
				button.SimulateClick();
			}));
		}

		void onClose(){
			var tween = m_Sprite.Fade (0.4f, 0f);

			tween.setOnCompleteHandler(delegate {
				if (OnClose != null) {
					OnClose();
				}
			});

			Go.addTween (tween);
		}

		void FadeIn() {
			// Alpha is reset to 0 so every fade-in starts from transparent.
			m_Sprite.color = new Color (m_Sprite.color.r, m_Sprite.color.g, m_Sprite.color.b, 0f);
			Go.addTween (m_Sprite.Fade (0.4f, 1f));
		}
	}
}
