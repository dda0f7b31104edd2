/*
 * Download-failure popup animated only with tweens. Awake hides the graphics at zero scale. Show
 * chains a 0.5s back-out pop-in, a 3s hold and a 0.5s back-in pop-out, then destroys the popup and
 * calls the close callback.
 */
using System;
using MelriRia;
using UnityEngine;

namespace MelriRia
{
	public class TweenDownloadFailedPopup : MonoBehaviour, IDownloadFailedPopup
	{
		public GameObject titleTextObject;
		private ITextComponent _titleTextMesh;
		
		public GameObject descriptionTexObject;
		private ITextComponent _descriptionTextMesh;

		public GameObject popupGraphics;

		/// <summary>
		/// SetText relies on the text components cached here, so it needs Awake to have run.
		/// </summary>
		void Awake()
		{
			_descriptionTextMesh = (ITextComponent)descriptionTexObject.GetComponent(typeof(ITextComponent));
			_titleTextMesh = (ITextComponent)titleTextObject.GetComponent(typeof(ITextComponent));

			popupGraphics.transform.localScale = Vector3.zero;
		}
		
		void Start()
		{
		}

		/// <summary>
		/// The popup is visible for 4 seconds in total: 0.5 + 3 + 0.5.
		/// </summary>
		public void Show(Action onPopupClose)
		{
			GoTweenChain chain = new GoTweenChain();
			
			GoTween popIn = popupGraphics.transform.scaleTo(0.5f, Vector3.one);
			popIn.easeType = GoEaseType.BackOut;
			
			chain.append(popIn).appendDelay(3f);
			
			GoTween popOut = popupGraphics.transform.scaleTo(0.5f, Vector3.zero);
			popOut.easeType = GoEaseType.BackIn;
			chain.append(popOut);

			chain.setOnCompleteHandler((tween) => {
				// If the popup was destroyed during the chain, nothing runs and the close callback
				// is not called.
				if (this != null)
				{
					GameObject.Destroy(gameObject);
				
					onPopupClose();
				}
			});

			chain.play ();
		}

		public void SetText(string titleText, string descriptionText)
		{
			_titleTextMesh.text = titleText;
			_descriptionTextMesh.text = descriptionText;
		}
	}
}
