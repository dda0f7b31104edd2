/*
 * Runs a three-shot archery bonus. A click on shootButton freezes the power bar, and on a shot
 * that would not score yellow or red there is about a one-in-three chance, once per bonus, that a
 * raccoon appears instead of using a try. BowScript and RaccoonScript raise events that this class
 * handles to score hits, animate the score text and re-enable the button. When a shot completes
 * with no tries left, the score flies down and the screen closes, passing score to the callback
 * stored by StartBonus, which must therefore be called first.
 */
using System.Collections;
using System.Collections.Generic;
using MelriRia;
using Spine.Unity;
using TMPro;
using UnityEngine;

namespace MelriRia
{
	public class BowAndArrowBonus : AbstractBonus
	{
		//Shooting animation trigger for arrow animator
		private const string SHOOTING_ANIMATION_TRIGGER = "Shoot";
		//Racacoon bonus animation trigger for raccoon animator
		private const string RACCOON_BONUS_ANIMATION_TRIGGER = "Start";

		public enum HitArea
		{
			RED,
			YELLOW,
			GREEN,
			DARK_GREEN,
			BLACK
		}

		[System.Serializable]
		public class HitAreaScore {
			public HitArea hitArea;
			public int Score;
		}

		public tk2dUIItem shootButton;
		//Power bar animator
		public Animator powerBarAnimation;
		public Animator bowAnimation;
		public Animator raccoonAnimation;
		public BowScript bowScript;
		public RaccoonScript raccoonScript;
		public BowPowerBar bowPowerBar;
		public BowTriesBar bowTriesBar;
		public GameObject scoreObject;
		public TextMeshPro scoreText;
		public List<HitAreaScore> hitAreaScores;
		[SerializeField] private GameObject m_RaccoonSpineGameObject;
		[SerializeField] private GameObject m_EnteranceLeafsParticlesPrefab;
		[SerializeField] private AudioClip m_RaccoonEnteranceSoundEffect;
		[SerializeField] private AudioClip m_ArrowSoundEffect;
		[SerializeField] private AudioClip m_BonusEndoundEffect;
		[SerializeField] private AudioClip m_BackgroundMusic;
		private SkeletonAnimation m_RaccoonSpineAnimation;
		private Screen screen;
		private int displayedScore;
		private float grayscaleValue;
		private int score;
		/// <summary>
		/// Drops by one on each regular shot; the raccoon's turn uses no try. End runs from
		/// BowScript_onShootComplete once this reaches zero.
		/// </summary>
		private int tries = 3;
		/// <summary>
		/// Set the first time the raccoon is triggered, so it can appear at most once per bonus.
		/// </summary>
		private bool raccoonAppeared;
		private SpriteRenderer sprite;
	
		private System.Action<int> onBonusEnd;
	
		/// <summary>
		/// GoKit finds this property by its name string, so renaming it breaks the score tweens;
		/// each tweened value is formatted straight into scoreText.
		/// </summary>
		public int displayedScoreProp {
			set {
				displayedScore = value;
				scoreText.text = Tools.getNumericFormatString(value);
			} 
			get { return displayedScore; }
		}
	
		public float grayscaleValueProp
		{
			set
			{
				grayscaleValue = value;
				// Reading Renderer.material gives this sprite its own material instance, so only
				// the shoot button turns grey.
				sprite.material.SetFloat("_GrayScale", value);
			}
			get { return grayscaleValue; }
		}

		private void Awake()
		{
			shootButton.OnClick += ShootButton_OnClick;

			bowScript.onShootComplete += BowScript_onShootComplete;
			bowScript.onShotFired += BowScript_onShotFired;

			raccoonScript.onRaccoonStart += RaccoonScript_onRaccoonStart;
			raccoonScript.onRaccoonStartShooting += RaccoonScript_onRaccoonStartShooting;
			raccoonScript.onRaccoonShotsFired += RaccoonScript_onRaccoonShotsFired;
			raccoonScript.onRaccoonComplete += RaccoonScript_onRaccoonComplete; 
			screen = GetComponent<Screen>();

			// Must be set here, before any grayscale tween writes through grayscaleValueProp.
			sprite = shootButton.gameObject.GetComponent<SpriteRenderer>();

			if (m_BackgroundMusic != null) {
				SoundManager.sharedManager ().crossInBackgroundMusic (m_BackgroundMusic);
			}
		}

		private void Start()
		{
			m_RaccoonSpineGameObject.SetActive (false);
			m_RaccoonSpineAnimation = m_RaccoonSpineGameObject.GetComponent<SkeletonAnimation>();
		}

		/// <summary>
		/// Only stores the callback that EndRoutine later invokes with the final score; scoreAmount
		/// plays no part in this class.
		/// </summary>
		public override void StartBonus(int scoreAmount, System.Action<int> onBonusEnd)
		{
			this.onBonusEnd = onBonusEnd;
		}

		private void End()
		{
			if (m_BonusEndoundEffect != null) {
				SoundManager.sharedManager ().playEffect (m_BonusEndoundEffect);
			}
			StartCoroutine (EndRoutine ());
		}

		private IEnumerator EndRoutine()
		{
			scoreObject.transform.scaleTo (3, 2);

			setZPosition (scoreObject, transform.position.z - 3);
			scoreObject.transform.positionTo(3, new Vector3(scoreObject.transform.position.x, scoreObject.transform.position.y - 200, scoreObject.transform.position.z));

			// Waits half a second longer than the 3-second scale and move tweens, so they finish
			// before the screen closes.
			yield return new WaitForSeconds (3.5f);
			SoundManager.sharedManager().crossInSpinSound();
			screen.Close(() => onBonusEnd(score));
		}

		private void RaccoonScript_onRaccoonStart()
		{
			setZPosition (m_RaccoonSpineGameObject, transform.position.z - 2.5f);
			if (m_RaccoonEnteranceSoundEffect != null) {
				SoundManager.sharedManager ().playEffect (m_RaccoonEnteranceSoundEffect);
			}
		}

		private void RaccoonScript_onRaccoonStartShooting()
		{
			if (m_ArrowSoundEffect != null) {
				SoundManager.sharedManager ().playEffect (m_ArrowSoundEffect);
			}
		}

		private void RaccoonScript_onRaccoonShotsFired()
		{
			StartCoroutine(ShootBonusArrowsCoroutine());
		}

		private IEnumerator ShootBonusArrowsCoroutine()
		{
			// Each of the three raccoon arrows rolls a value in [0, 100): below 50 is BLACK, below
			// 75 DARK_GREEN, below 85 GREEN, below 95 YELLOW, else RED. For example, a roll of 80
			// gives GREEN.
			for (int i = 0; i < 3; i++){
				HitArea potentialArea = HitArea.RED; 
				float random = Random.Range(0.0f, 100.0f);
				if (random < 50) {
					potentialArea = HitArea.BLACK;
				} else if (random < 75) {
					potentialArea = HitArea.DARK_GREEN;
				} else if (random < 85) {
					potentialArea = HitArea.GREEN;
				} else if (random < 95) {
					potentialArea = HitArea.YELLOW;
				} else {
					potentialArea = HitArea.RED;
				}
				bowScript.AnimateHit(potentialArea);
				score += getHitScore(potentialArea);

				yield return new WaitForSeconds(0.1f);
			}

			// Score is added per arrow, but the counter tween starts only once, after all three
			// arrows, which land 0.1 seconds apart.
			Go.addTween(GoKitExtensions.IntTWeenProperty (this, 1, "displayedScoreProp", score));
		}

		private void RaccoonScript_onRaccoonComplete()
		{
			m_RaccoonSpineGameObject.SetActive (false);
			// Re-enables shooting like BowScript_onShootComplete but skips the tries check, since
			// the raccoon's turn took no try.
			RunShootBtnGrayscale(0, 0.2f);
			powerBarAnimation.speed = 1.0f;
			shootButton.enabled = true;
		}

		// Grayscale
		private void RunShootBtnGrayscale(float effectValue, float time)
		{
			// Tweens grayscaleValueProp linearly to effectValue over time seconds: 1 greys the
			// disabled button, 0 restores it.
			var config = new GoTweenConfig();
			config.setEaseType(GoEaseType.Linear);
			var floatProperty = new FloatTweenProperty("grayscaleValueProp", effectValue);
			config.addTweenProperty(floatProperty);
			var graycaleAnimation = new GoTween(this, time, config);
			Go.addTween(graycaleAnimation);
		}

		private void BowScript_onShotFired()
		{
			// The needle has stayed frozen since the click set the animator speed to 0, so this
			// reads the spot the player stopped on.
			HitArea hitArea = bowPowerBar.Evaluate();
			bowScript.AnimateHit(hitArea);

			score += getHitScore(hitArea);

			Go.addTween(GoKitExtensions.IntTWeenProperty (this, 1, "displayedScoreProp", score));
		}

		private void BowScript_onShootComplete()
		{
			// Tries are checked only after the shot animation completes, so the last arrow lands
			// before End runs.
			if (tries == 0) {
				End ();
				return;
			}
			RunShootBtnGrayscale(0, 0.2f);
			powerBarAnimation.speed = 1.0f;
			shootButton.enabled = true;
		}

		private void ShootButton_OnClick()
		{
			powerBarAnimation.speed = 0;

			shootButton.enabled = false;
			RunShootBtnGrayscale(1, 0.5f);

			bool raccoonAppearedInThisShot = false;
			if (!raccoonAppeared)
			{
				HitArea hitArea = bowPowerBar.Evaluate();

				// Only shots that would land outside yellow and red can turn into the raccoon's
				// turn, and then only when the roll in [0, 100) is below 33.
				if (hitArea != HitArea.YELLOW && hitArea != HitArea.RED)
				{
					float random = Random.Range(0.0f, 100.0f);

					if (random < 33)
					{
						raccoonAppeared = true;
						m_RaccoonSpineGameObject.SetActive(true);
						raccoonAnimation.SetTrigger(RACCOON_BONUS_ANIMATION_TRIGGER);
						var particles = Instantiate(m_EnteranceLeafsParticlesPrefab);
						setZPosition(particles, transform.position.z - 1);
						raccoonAppearedInThisShot = true;
					}
				}
			} 

			// When the raccoon appears, no try is used and the bow does not fire; the button stays
			// disabled until RaccoonScript_onRaccoonComplete.
			if (!raccoonAppearedInThisShot) {
				if (m_ArrowSoundEffect != null) {
					SoundManager.sharedManager ().playEffect (m_ArrowSoundEffect);
				}

				tries--;
				// Takes the count after the decrement: the first click turns 3 into 2, leaving two
				// markers shown.
				bowTriesBar.SetTries(tries);

				bowAnimation.SetTrigger(SHOOTING_ANIMATION_TRIGGER);
			}
		}

		private void setZPosition(GameObject obj, float z)
		{
			obj.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, z);
		}

		/// <summary>
		/// Returns the first matching entry's score, or 0 when the area has no entry in
		/// hitAreaScores.
		/// </summary>
		private int getHitScore(HitArea hitArea)
		{
			foreach (var item in hitAreaScores) {
				if (item.hitArea == hitArea) {
					return item.Score;
				}
			}
			return 0;
		}


	}
}
