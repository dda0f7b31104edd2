/*
 * Runs a three-sprite multiplier reel for a wild side experience, then turns the winning wild
 * symbols into multiplier sprites. OnSpinStartEvent starts a loop that moves a highlight one
 * sprite per iteration. OnSpinEndEvent clears the loop flag, waits for the current iteration to
 * end and steps the highlight onto the sprite for the shared multiplier. When that multiplier is
 * above 1, it shrinks each symbol and grows an x2 or x3 sprite in its place before calling
 * onComplete. The coroutines coordinate through m_ShouldAnimateWildReel, m_WildReelRunning and
 * m_WildReelIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace MelriRia
{
	/// <summary>
	/// Main animator of WildMultiplierSideExperience of Red Riding Hood.
	/// Animates the multiplier reel and turns the wilds into their multipliers.
	/// </summary>
	public class RedRidingHoodWildMultiplierAnimationController : MonoBehaviour, IWildMultiplierSideExperienceAnimationController
	{
		[SerializeField] GameObject 						m_DoubleWildMultiplierPrefab;
		[SerializeField] GameObject 						m_TripleWildMultiplierPrefab;
		[SerializeField] GameObject 						m_GlareSpritePrefab;
		[SerializeField] tk2dSprite 						m_ReelWildSpriteX1;
		[SerializeField] tk2dSprite 						m_ReelWildSpriteX2;
		[SerializeField] tk2dSprite 						m_ReelWildSpriteX3;
		[SerializeField] SpritesHolder						m_ReelStopHighLigtPrefab;
		[SerializeField] AudioClip							m_TransformSound;
		[SerializeField] AudioClip							m_ReelStopSound;

		/// <summary>
		/// Length of each of the two tween phases in one reel step, so a step takes about 0.1
		/// seconds plus frame waits.
		/// </summary>
		static readonly float WILD_REEL_ITERATION_TIME = 0.05f;
		static readonly int REEL_SIZE = 3;
		MachineSettings m_MachineSettings;
		/// <summary>
		/// Index 0 holds the x3 sprite, index 1 the x2 and index 2 the x1; the highlight advances
		/// upward through these indices and wraps around.
		/// </summary>
		tk2dSprite[] m_ReelWildSprites;
		bool m_ShouldAnimateWildReel = false;
		/// <summary>
		/// Index of the highlighted sprite. It is not reset between spins, so each spin steps on
		/// from where the last one stopped.
		/// </summary>
		int m_WildReelIndex = 0;
		bool m_WildReelRunning = false;

		/// MonoBehaviour Messages 
		#region mono
		void Awake()
		{
			m_ReelWildSprites 	= new tk2dSprite[REEL_SIZE];
			m_ReelWildSprites[0] 	= m_ReelWildSpriteX3;
			m_ReelWildSprites[1]	= m_ReelWildSpriteX2;
			m_ReelWildSprites[2]	= m_ReelWildSpriteX1;
		}
		#endregion

		/// IWildMultiplierSideExperienceAnimationController implementation 
		#region IWildMultiplierSideExperienceAnimationController
		public void SetMachineSettings(MachineSettings settings)
		{
			m_MachineSettings = settings;
		}

		public void OnSpinEndEvent(WildMultiplierSideExperienceWin win, System.Action onComplete)
		{
			StartCoroutine(mainAnimation (win, onComplete));
		}

		public void OnSpinStartEvent()
		{
			StartCoroutine(wildReelAnimation());
		}
		#endregion

		IEnumerator mainAnimation (WildMultiplierSideExperienceWin win, System.Action onComplete)
		{
			m_ShouldAnimateWildReel = false;
			// The loop checks its flag only between iterations, so this waits out the iteration in
			// progress; otherwise two coroutines would tween the same sprites and both advance
			// m_WildReelIndex. If no loop was started, the wait passes at once.
			while(m_WildReelRunning)
			{
				yield return new WaitForEndOfFrame();
			}
			// wildReelAnimationStop returns as soon as it starts the highlight, so the transform
			// below runs alongside that highlight.
			yield return StartCoroutine(wildReelAnimationStop(wildReelIndexForMultiplier(win.sharedMultiplier)));
			if (win.sharedMultiplier > 1)
			{
				yield return StartCoroutine(transformAnimation(win));
			}
			// onComplete must not be null. It runs after the transform, or straight after the reel
			// stop when the multiplier is 1 or less.
			onComplete();
		}

		/// <summary>
		/// Maps 1 to index 2 (x1), 2 to index 1 (x2) and any other value, including 3 or more, to
		/// index 0 (x3), following the sprite order set in Awake.
		/// </summary>
		int wildReelIndexForMultiplier(long multiplier)
		{
			switch(multiplier)
			{
				case 1:
				return 2;
				case 2:
				return 1;
				default:
				return 0;
			}
		}

		IEnumerator wildReelAnimation()
		{
			// While the flag is set, a repeated spin start only yields once and does not start a
			// second loop.
			if (!m_ShouldAnimateWildReel) 
			{
				m_ShouldAnimateWildReel = true;
				while(m_ShouldAnimateWildReel)
				{
					m_WildReelRunning = true;
					yield return StartCoroutine(wildReelIterationAnimation());
				}
				m_WildReelRunning = false;
			}
			yield return null;
		}

		/// <summary>
		/// Each call runs two phases. First the next sprite grows to 1.2 and turns white while the
		/// current one shrinks to 1.0 and turns gray. Then the index advances, and the new current
		/// sprite is tweened to 1.2 and white while the one after it goes to 1.0 and gray. Example:
		/// from index 2, next_index wraps to 0, so the x3 sprite lights up and the x1 sprite dims.
		/// </summary>
		IEnumerator wildReelIterationAnimation()
		{
			GoTweenConfig color_white_config 	= new GoTweenConfig().addTweenProperty(new ColorTweenProperty("color", Color.white, false));
			GoTweenConfig color_gray_config 	= new GoTweenConfig().addTweenProperty(new ColorTweenProperty("color", Color.gray, false));

			color_white_config.easeType 		= GoEaseType.SineInOut;
			color_gray_config.easeType 			= GoEaseType.SineInOut;


			GoTweenFlow tween_group 	= new GoTweenFlow();
			int next_index 				= (m_WildReelIndex + 1) % REEL_SIZE;
			GoTween scale_tween 		= m_ReelWildSprites[next_index].transform.scaleTo(WILD_REEL_ITERATION_TIME, 1.2f);
			scale_tween.easeType 		= GoEaseType.SineInOut;
			tween_group.insert(0.0f, scale_tween);
			tween_group.insert(0.0f, new GoTween(m_ReelWildSprites[next_index], 
				WILD_REEL_ITERATION_TIME, 
				color_white_config,
				(t => {})));

			scale_tween 					= m_ReelWildSprites[m_WildReelIndex].transform.scaleTo(WILD_REEL_ITERATION_TIME, 1.0f);
			scale_tween.easeType 			= GoEaseType.SineInOut;
			tween_group.insert(0.0f, scale_tween);
			tween_group.insert(0.0f, new GoTween(m_ReelWildSprites[m_WildReelIndex], 
				WILD_REEL_ITERATION_TIME, 
				color_gray_config,
				(t => {})));

			tween_group.play();
			yield return StartCoroutine(tween_group.waitForCompletion());
			tween_group.destroy();

			// The index advances only after the first phase finishes, so it names the sprite just
			// drawn large and white.
			m_WildReelIndex 				= next_index;
			next_index 						= (m_WildReelIndex + 1) % REEL_SIZE;

			tween_group 					= new GoTweenFlow();
			scale_tween 					= m_ReelWildSprites[next_index].transform.scaleTo(WILD_REEL_ITERATION_TIME, 1.0f);
			scale_tween.easeType 			= GoEaseType.SineInOut;
			tween_group.insert(0.0f, scale_tween);
			tween_group.insert(0.0f, new GoTween(m_ReelWildSprites[next_index], 
				WILD_REEL_ITERATION_TIME, 
				color_gray_config,
				(t => {})));

			scale_tween 					= m_ReelWildSprites[m_WildReelIndex].transform.scaleTo(WILD_REEL_ITERATION_TIME, 1.2f);
			scale_tween.easeType 			= GoEaseType.SineInOut;
			tween_group.insert(0.0f, scale_tween);
			tween_group.insert(0.0f, new GoTween(m_ReelWildSprites[m_WildReelIndex], 
				WILD_REEL_ITERATION_TIME, 
				color_white_config,
				(t => {})));
			
			tween_group.play();
			yield return StartCoroutine(tween_group.waitForCompletion());
		}

		IEnumerator wildReelAnimationStop(int target_reel_index)
		{
			// Each iteration moves the index by one modulo 3, so this loop runs at most two times.
			// Going from index 0 to the x1 target at index 2 takes two iterations, and an index
			// that already matches takes none.
			while(m_WildReelIndex != target_reel_index)
			{
				yield return StartCoroutine(wildReelIterationAnimation());
			}
			StartCoroutine(reelHighLightAnimation(target_reel_index));
			yield return null;
		}

		IEnumerator reelHighLightAnimation(int target_reel_index)
		{
			// The highlight is parented under the target sprite's parent with worldPositionStays
			// false, so the prefab sets its local placement. The prefab needs at least two sprites
			// and one particle system.
			SpritesHolder highlight_object= (SpritesHolder)GameObject.Instantiate(m_ReelStopHighLigtPrefab);
			highlight_object.transform.SetParent(m_ReelWildSprites[target_reel_index].transform.parent, false);

			tk2dSprite glowStar = highlight_object.sprites[0];
			tk2dSprite yellowTwinkleRenderer = highlight_object.sprites[1];

			// glow star animation
			glowStar.color 						= new Color(1,1,1,0);
			var glowStarTweenFlow = new GoTweenFlow ();
			glowStarTweenFlow.insert (0, glowStar.Fade(0.5f, 0.7f));
			glowStarTweenFlow.insert (0.5f, glowStar.Fade(0.5f, 0));
			glowStarTweenFlow.insert (0, glowStar.gameObject.transform.localRotationTo (1f, new Vector3 (0, 0, -90), true));

			// yellow twinkle animation
			yellowTwinkleRenderer.color 		= new Color(1,1,1,0);
			// The twinkle starts at 0.75 seconds and lasts 0.23 + 0.2 + 0.23, so it ends at 1.41
			// seconds, after the 1-second glow flow; waiting on this chain covers both.
			var twinkleChain = new GoTweenChain ();
			twinkleChain.appendDelay (0.75f);
			twinkleChain.append (yellowTwinkleRenderer.Fade(0.23f, 1));
			twinkleChain.appendDelay (0.2f);
			twinkleChain.append (yellowTwinkleRenderer.Fade(0.23f, 0));

			// start animations
			glowStarTweenFlow.play ();
			twinkleChain.play ();

			SoundManager.sharedManager().playEffect (m_ReelStopSound, null);
			yield return StartCoroutine(twinkleChain.waitForCompletion());

			// The object is destroyed only after the first particle system has no live particles,
			// so emitted particles are not cut off.
			while (highlight_object.particles [0].particleCount > 0)
				yield return new WaitForEndOfFrame ();
			GameObject.Destroy (highlight_object.gameObject);
		}

		IEnumerator transformAnimation(WildMultiplierSideExperienceWin win)
		{
			// An empty symbol list skips all tweens and the sound.
			if (win.getSymbolsSideExperienceData().Count > 0)
			{
				GoTweenFlow scale_tweens 	= new GoTweenFlow();
				foreach (WildMultiplierSideExperienceSymbolData symbol_data in win.getSymbolsSideExperienceData())
				{
					// Each symbol shrinks to zero in x and y over 0.5 seconds. Its glare sprite is
					// registered with the symbol's reel object, placed on the symbol, then fades
					// and scales to 1.5 over 1 second without being awaited.
					GoTween scale_tween		= symbol_data.symbol.gameObject.transform.scaleTo(0.5f * 1.0f,  new Vector3(0, 0, 1));
					scale_tween.easeType 	= GoEaseType.BackIn;
					GameObject glare_sprite = (GameObject)GameObject.Instantiate(m_GlareSpritePrefab);
					symbol_data.reelObject.addReelObject(glare_sprite);
					glare_sprite.transform.position 	= symbol_data.symbol.gameObject.transform.position;

					GoTweenFlow glare_sprite_tween 		= new GoTweenFlow();
					GoTween glare_sprite_fade 			= glare_sprite.GetComponent<tk2dSprite>().Fade(1 * 1.0f,
						0.0f);
					GoTween glare_sprite_scale 			= glare_sprite.transform.scaleTo(1 * 1.0f, 1.5f);
					
					glare_sprite_tween.insert(0.0f, glare_sprite_fade).insert(0.0f, glare_sprite_scale);
					glare_sprite_tween.play();
					scale_tweens.insert(0.0f, scale_tween);
				}
				scale_tweens.play();
				SoundManager.sharedManager().playEffect (m_TransformSound, null);
				yield return StartCoroutine(scale_tweens.waitForCompletion());
				scale_tweens.destroy();
				scale_tweens 	= new GoTweenFlow();
				foreach (WildMultiplierSideExperienceSymbolData symbol_data in win.getSymbolsSideExperienceData())
				{
					GameObject wild_multiplier_sprite;
					// A multiplier of 2 uses the double prefab; any other value reaching this
					// point (above 1, as mainAnimation checks) uses the triple prefab.
					if (win.sharedMultiplier == 2)
					{
						wild_multiplier_sprite 	= (GameObject)GameObject.Instantiate(m_DoubleWildMultiplierPrefab);
					}
					else
					{
						wild_multiplier_sprite	= (GameObject)GameObject.Instantiate(m_TripleWildMultiplierPrefab);
					}
					symbol_data.reelObject.addReelObject(wild_multiplier_sprite);
					wild_multiplier_sprite.transform.position 	= symbol_data.symbol.gameObject.transform.position;
					// Starting from zero scale lets the 0.5-second BackOut tween grow the
					// multiplier sprite from nothing over the shrunken symbol.
					wild_multiplier_sprite.transform.localScale = new Vector3(0, 0, 1);

					GoTween wild_multiplier_sprite_scale 		= wild_multiplier_sprite.transform.scaleTo(0.5f * 1.0f,
						Vector3.one);

					wild_multiplier_sprite_scale.easeType 		= GoEaseType.BackOut;
					scale_tweens.insert(0.0f, wild_multiplier_sprite_scale);
				}
				scale_tweens.play();
				yield return StartCoroutine(scale_tweens.waitForCompletion());

				foreach (WildMultiplierSideExperienceSymbolData symbol_data in win.getSymbolsSideExperienceData())
				{
					// Symbols go back to full scale only after every multiplier sprite has
					// finished growing.
					symbol_data.symbol.transform.localScale = Vector3.one;
				}
			}

			yield return null;
		}
	}
}
