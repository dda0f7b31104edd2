/*
 * Shows a short-lived "+N" free-spins popup. Consturct loads the machine's prefab, instantiates it
 * and calls Create, which picks the animation from the tweenUp and ScaleIn flags and then parents
 * the popup under the given object. With tweenUp, the popup rises by m_YOffset while scaling to
 * MAX_SCALE and its text fades out. With ScaleIn, the sprite grows from zero and then fades. Each
 * animation destroys the object when it ends.
 */
using UnityEngine;

namespace MelriRia
{
	public class RetriggerAnimationScreen : MonoBehaviour
	{
		public TMPro.TextMeshPro m_FreeSpins;
		public float MAX_SCALE;
		public float ANIMATION_DURATION;
		public float FADE_OUT_DURATION = 1.5f;
		public bool tweenUp = true;
		public float m_YOffset = 0.0f;

		public bool ScaleIn = false;

		SpriteRenderer m_spriteRenderer;

		public static void Consturct(int freeSpins, GameObject parent, string machineTag)
		{

            GameObject retriggerPrefab = ResourceManager.sharedManager.LoadPrefab("RetriggerAnimationScreen", machineTag);
            GameObject screenObject = (GameObject)GameObject.Instantiate(retriggerPrefab);
			RetriggerAnimationScreen retriggerAnimationScreen = screenObject.GetComponent<RetriggerAnimationScreen>();
			retriggerAnimationScreen.Create(parent);
			
			if(retriggerAnimationScreen != null && retriggerAnimationScreen.m_FreeSpins != null)
			{
				// For freeSpins = 5 the label reads "+5".
				retriggerAnimationScreen.m_FreeSpins.text = "+" + freeSpins;
			}
		}

        public void Create(GameObject parent)
		{
			m_spriteRenderer = GetComponent<SpriteRenderer>();
			
			if(tweenUp)
			{
				transform.position = parent.gameObject.transform.position;
				
				tweenToUp();
			}
			
			if(ScaleIn)
			{
				ScaleInTween();
			}
			
			transform.parent = parent.gameObject.transform;
		}
		
		private void tweenToUp()
		{
			// The target is an absolute world position m_YOffset above the start, e.g. y 2 with an
			// offset of 1.5 ends at y 3.5.
			Vector3 upPosition = new Vector3(transform.position.x, transform.position.y + m_YOffset, transform.position.z);
			PositionTweenProperty moveUp = new PositionTweenProperty(upPosition, false, false);
			ScaleTweenProperty scaleUp = new ScaleTweenProperty(new Vector3(MAX_SCALE, MAX_SCALE, 1.0f), false);

			moveUp.setEaseType(GoEaseType.ExpoOut);

			// The text fade is a separate tween with its own duration, so it may end before or
			// after the move; only the move tween's completion destroys the object.
			GoTween fadeOutTween = GoKitExtensions.Fade(m_FreeSpins, FADE_OUT_DURATION, 0.0f);
			fadeOutTween.easeType = GoEaseType.ExpoIn;

			GoTweenConfig config = new GoTweenConfig();
			config.addTweenProperty(moveUp);
			config.addTweenProperty(scaleUp);
			GoTween moveTween = new GoTween(transform, ANIMATION_DURATION, config);

			Go.addTween(moveTween);
			Go.addTween(fadeOutTween);

			moveTween.setOnCompleteHandler((tween2) =>
   	        {
				Destroy(gameObject);
   	        });
		}
		
		void ScaleInTween()
		{
			if(m_spriteRenderer != null)
			{
				GoTweenChain tweenChain = new GoTweenChain();
				
				// Scale starts at zero so the chain grows the sprite from nothing; the fade is
				// appended, so it begins only after the scale-in finishes.
				transform.localScale = Vector3.zero;
				
				GoTween scaleInTween = m_spriteRenderer.transform.scaleTo(ANIMATION_DURATION, MAX_SCALE);
				scaleInTween.easeType = GoEaseType.ExpoOut;
				
				tweenChain.append(scaleInTween);
				
				GoTween fadeOutTween = GoKitExtensions.Fade(m_spriteRenderer, FADE_OUT_DURATION, 0.0f);
				tweenChain.append(fadeOutTween);
				
				tweenChain.setOnCompleteHandler((tween2) =>
				{
					Destroy(gameObject);
				});
				
				tweenChain.play();
			}
		}
	}
}
