/*
 * Base behaviour for a modal screen. On Start it may fade in a dim layer and slide or scale its
 * content in, then registers with ScreenManager, which sets its depth and subscribes to onClose.
 * Close plays one exit (slide, recursive fade, or none), then runs the caller's callback, raises
 * onClose at most once and destroys the object. OnDestroy also raises onClose, so a screen
 * destroyed without Close still leaves the manager's stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{	
	[RequireComponent(typeof(BoxCollider))]
	public class Screen : MonoBehaviour
	{
		public delegate void CloseDelegate(Screen screen);
		public delegate void FinishSlideIn();
		public delegate void FinishSlideOut();
		
		public event CloseDelegate onClose;
		public event FinishSlideIn onFinishSlideIn;
		public event FinishSlideOut onFinishSlideOut;

		private void OnDestroy()
		{
			CallOnClose();
			
			onClose = null;
			onFinishSlideIn = null;
			onFinishSlideOut = null;
			
			fadeLayer = null;
			objectToAnimate = null; 
		}

		/// <summary>
		/// Set by the first Close call so that later calls return early.
		/// </summary>
		public bool isClosing { get; private set; }

		public float timeToFade = 1.0f;
		
		public bool				slidesIn;
		public Vector3 			slideInMovement;
		
		public bool  			slidesOut;
		public Vector3			slideOutMovement;
		public GoEaseType		slideOutEase;
		
		public bool				scalesIn;
		
		public bool				fadesOut;

		public float		fadeAmount = 0.5f;
		public float		fadeDuration = 0.5f;
		
		public SpriteRenderer 	fadeLayer;

		public GameObject		objectToAnimate;

		public bool				isTopScreen = false;

        [SerializeField]
        private AudioClip       onCloseSound;

		/// <summary>
		/// Lets onClose fire at most once, whether it is first reached from Close or from
		/// OnDestroy.
		/// </summary>
		bool                    onCloseWasCalled = false;

		public void Start()
		{
			isClosing = false;

			if(objectToAnimate == null)
			{
				objectToAnimate = this.gameObject; 
			}

			if(fadeLayer != null)
			{
				// Alpha is zeroed first so the layer fades from transparent up to fadeAmount.
				fadeLayer.color = new Color(fadeLayer.color.r, fadeLayer.color.g, fadeLayer.color.b, 0);
				
				Fade(fadeLayer, fadeDuration, fadeAmount, ()=>{});
			}

			if(slidesIn == true)
			{
				// The content is shifted back by slideInMovement and then tweened relatively by
				// the same vector, so it ends where it was placed.
				objectToAnimate.transform.position += -slideInMovement;
				
				GoTweenConfig config = new GoTweenConfig();
				// Vector props
				PositionTweenProperty positionUp = new PositionTweenProperty(slideInMovement, true, true);
				config.addTweenProperty(positionUp);
				
				// set some GoTween-level properties on it
				config.setEaseType(GoEaseType.ExpoOut);
				
				GoTween tween = new GoTween(objectToAnimate.transform, 0.5f, config, (AbstractGoTween completedTween) =>
				                            {
					if(onFinishSlideIn != null)
					{
						onFinishSlideIn();
					}
				});
				Go.addTween(tween);
			}

			if(scalesIn == true)
			{
				GoTweenConfig config = new GoTweenConfig();
				ScaleTweenProperty scaleUp = new ScaleTweenProperty(transform.localScale, false);
				config.addTweenProperty(scaleUp);
				config.setEaseType(GoEaseType.ExpoIn);
				GoTween tween = new GoTween(objectToAnimate.transform, 0.5f, config, (AbstractGoTween completedTween) =>
				                            {
				});
				Go.addTween(tween);
				// The target scale is read before the object shrinks to 0.2, so the tween grows it
				// back to that captured scale.
				objectToAnimate.transform.localScale = new Vector3(0.2f, 0.2f, 0);
			}
			
			
			// The manager assigns the z position and hooks onClose here.
			ScreenManager.sharedManager().pushScreen(this);
		}

		public void Close(Action onAnimationComplete)
		{
			if(isClosing == true)
			{
				return;
			}

            if (onCloseSound != null)
            {
                SoundManager.sharedManager().playEffect(onCloseSound);   
            }

			isClosing = true;
			
			if(slidesOut == true)
			{
				if(fadeLayer != null)
				{
					Fade(fadeLayer, fadeDuration, 0, ()=>{});
				}
				
				GoTweenConfig config = new GoTweenConfig();
				
				// Vector props
				PositionTweenProperty positionUp = new PositionTweenProperty(slideOutMovement, true, true);
				config.addTweenProperty(positionUp);
				
				// set some GoTween-level properties on it
				config.setEaseType(slideOutEase);
				
				GoTween tween = new GoTween(objectToAnimate.transform, 0.5f, config, (AbstractGoTween completedTween) =>
				                            {
					// The caller's callback runs first, then onClose so the manager drops the
					// screen, then destruction; onFinishSlideOut fires last.
					onAnimationComplete();
					CallOnClose();
					Destroy(gameObject);
					if(onFinishSlideOut != null)
					{
						onFinishSlideOut();
					}
				});
				Go.addTween(tween);
			}
			else if(fadesOut == true)
			{
				Tools.fadeOutRecursively(transform, timeToFade, 0.0f, null);
                StartCoroutine(delayRoutine(timeToFade,() => {
					onAnimationComplete();
					CallOnClose();
					Destroy(gameObject);
				}));
			}
			else
			{
				
				onAnimationComplete();
				CallOnClose();
				Destroy(gameObject);
			}
		}

        IEnumerator delayRoutine(float delay, Action onComplete)
        {
            // Waits half a second beyond the fade, e.g. 1.5 s for the default timeToFade of 1.
            yield return new WaitForSeconds(delay + 0.5f);
            onComplete();
        }

		void Fade(SpriteRenderer target, float duration, float newAlpha, Action onCompletion)
		{
			GoTweenConfig config = new GoTweenConfig();
			
			config.setEaseType(GoEaseType.SineIn);
			
			ColorTweenProperty fadeOutLayer = new ColorTweenProperty("color", new Color(target.color.r, target.color.g, target.color.b, newAlpha), false);
			
			config.addTweenProperty(fadeOutLayer);
			
			GoTween tween = new GoTween(target, duration, config, (AbstractGoTween completedTween) =>
			                            {
				onCompletion();
			});
			Go.addTween(tween);
		}

		void CallOnClose()
		{
			if(onCloseWasCalled == false)
			{
				if(onClose != null)
				{
					// The flag is set before invoking, so a re-entrant call from a handler does
					// nothing.
					onCloseWasCalled = true;
					onClose(this);
				}
				else
				{
					// With no subscriber the flag stays false, so a later call can still raise
					// onClose.
					LogManager.sharedManager.LogWarnning(name + ": Screen appears to be unregistered with screen manager when closing");
				}
			}
		}

		public void Close()
		{
			Close(() => {});
		}
	}
}
