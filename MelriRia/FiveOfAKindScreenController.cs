/*
 * Plays a five-of-a-kind celebration. Awake caches the screen, close item and animation, and Start
 * routes both the close button and the animation's end to Close, then starts the optional clips.
 * Close and OnDestroy both stop any started clips, so the sounds end however the screen goes away.
 */
namespace MelriRia
{
	using UnityEngine;

	[RequireComponent(typeof(Screen))]
	public class FiveOfAKindScreenController : MonoBehaviour
	{
		private Screen mScreen;
		private tk2dUIItem mBtn;
		private AfterEffectAnimation mAnimation;

		public GameObject closeButton;
		public GameObject afterEffectsAnimationObject;
		public AudioClip announcerSound;
		public AudioClip backgroundSound;
		private AudioSource backgroundSoundSource;
		private AudioSource announcerSoundSource;
		
		void Awake()
		{
			mScreen = GetComponent<Screen>();
			mBtn = closeButton.GetComponent<tk2dUIItem>();
			mAnimation = afterEffectsAnimationObject.GetComponent<AfterEffectAnimation>();
		}

		void Start()
		{
			mBtn.OnClick += Close;
			
			// Closes on its own when the animation ends, so no tap is needed.
			mAnimation.OnAnimationComplete = () =>
			{
				Close();
			};
			if (backgroundSound != null)
			{
				backgroundSoundSource = SoundManager.sharedManager().playEffectFromClip(backgroundSound);
			}
			if (announcerSound != null)
			{
				announcerSoundSource = SoundManager.sharedManager().playEffectFromClip(announcerSound);
			}
		}

		void OnDestroy()
		{
			stopSounds();
		}

		private void stopSounds()
		{
			//Make sure that we stop these sounds, because we don't want to hear them on other screens as well.
			if (backgroundSoundSource != null)
			{
				SoundManager.sharedManager().StopEffect(backgroundSoundSource);
			}
			if (announcerSoundSource != null)
			{
				SoundManager.sharedManager().StopEffect(announcerSoundSource);
			}
		}

		public void Close()
		{
            stopSounds();
			mScreen.Close();
		}
	}
}
