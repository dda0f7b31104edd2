/*
 * Plays the wild-reveal animations for a side experience in one of two styles, chosen from the
 * symbol list. runSideExperienceAnimation first checks for any NORMAL_WILD entry. If one exists,
 * every entry whose identifier changed gets a wild animation placed over its symbol at once.
 * Otherwise, if any SPECIAL_WILD entry exists, those symbols are gathered and a volcano sequence
 * runs: smoke, then an eruption that tweens one meteor onto each symbol, then a stop. The volcano
 * steps drive a VolcanoAnimationController that Awake looks up by name, so that object must exist
 * with the component before any sequence runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace MelriRia
{
	public class GalapagosVolcanoAnimationRunner :  MonoBehaviour, ISideExperienceAnimationRunner 
	{		
		/// <summary>
		/// Prefab instantiated over each symbol that turns wild, in both the regular and the
		/// volcano path; each instance is parented to its symbol's transform so it moves with it.
		/// </summary>
		public GameObject				m_WildAnimation;

		/// <summary>
		/// Name passed to GameObject.Find in Awake; the object found must carry a
		/// VolcanoAnimationController.
		/// </summary>
		public string                   m_SideExperienceGameObject;
		public GameObject               m_MeteorObject;
		public AudioClip                m_VolcanoEruptionSound;
		public AudioClip                m_MeteorFallSound;
		public AudioClip                m_WildTransformSound;
		public AudioClip                m_BackgroundLoopSound;
		public AudioClip                m_BirdsSound;

		/// <summary>
		/// Fixed timings exposed through the runner interface; this class never reads them itself.
		/// </summary>
		public float animationDuration{get{return 0.0f;}}
		public float animationStartDelay{get{return 0.0f;}}
		public float wildAnimationDuration{get{return 0.5f;}}

		private VolcanoAnimationController mAnimationController;

		private void Awake()
		{
			// Runs once when the component loads; if no object has this name, Find returns null
			// and the GetComponent call throws, leaving the controller unset.
			this.mAnimationController = GameObject.Find(m_SideExperienceGameObject).GetComponent<VolcanoAnimationController>();
		}

		public IEnumerator runSideExperienceAnimation(List<MatchAnySideExperienceSymbolData> symbolList)
		{
			// The regular check wins: a list that holds both NORMAL_WILD and SPECIAL_WILD entries
			// takes only this branch, and here every entry with a changed identifier is revealed,
			// whatever its type.
			if(isRegularWildAnimation(symbolList))
			{
				foreach(MatchAnySideExperienceSymbolData anySideExperienceData in symbolList)
				{
					if(anySideExperienceData.identifierWasChanged)
					{
						SoundManager.sharedManager().playEffectAndBlockForInterval(this.m_WildTransformSound, "wildReveal", 0.2f);
						
						GameObject animationParent = null;
						GameObject animationToPlay = null;
						
						animationToPlay = this.m_WildAnimation;
						
						// Placed 4 units further along z than the symbol and then parented to it;
						// the symbol's own sprite is hidden so only the animation shows.
						animationParent = Instantiate(animationToPlay);					
						animationParent.transform.position = (anySideExperienceData.symbol.transform.position) + new Vector3(0, 0, 4);
						animationParent.transform.parent = anySideExperienceData.symbol.transform;
						
						anySideExperienceData.symbol.sprite.gameObject.SetActive(false);
					}
				}
				// All reveals were spawned in the same frame, so a single yielded frame lets the
				// caller's yield resume.
				yield return null;
			}
			else if(isSpecialWildAnimation(symbolList))
			{
				// Symbols come back in reverse list order (see getSymbolsToWildArray), so the
				// meteors land from the last SPECIAL_WILD entry to the first.
				Symbol[] symbolDataArray = getSymbolsToWildArray(symbolList);
				yield return StartCoroutine(mainVolcanoCoroutine(symbolDataArray));
			}
		}

		/// <summary>
		/// Each step is awaited before the next begins: 5 s of smoke, then 1 s plus one tween per
		/// meteor, then a 2 s stop, after which the spin sound is crossed back in.
		/// </summary>
		private IEnumerator mainVolcanoCoroutine(Symbol[] symbolDataArray)
		{
			SoundManager.sharedManager().crossInBackgroundMusic(this.m_BackgroundLoopSound);
			yield return StartCoroutine(this.volcanoSmokeCoroutine());
			yield return StartCoroutine(this.volcanoEruptionCoroutine(symbolDataArray));
			yield return StartCoroutine(this.stopVolcanoCoroutine()); 
			SoundManager.sharedManager().crossInSpinSound();
		}

		private IEnumerator stopVolcanoCoroutine()
		{
			// Playing NONE ends the running volcano animations before the 2 s pause.
			this.mAnimationController.play(VolcanoAnimationController.AnimationType.NONE);
			yield return new WaitForSeconds(2);
		}

		private IEnumerator volcanoSmokeCoroutine()
		{
			SoundManager.sharedManager().playEffectFromClip(this.m_VolcanoEruptionSound);
			SoundManager.sharedManager().playEffectFromClip(this.m_BirdsSound);
			this.mAnimationController.play(VolcanoAnimationController.AnimationType.BIRDS);
			this.mAnimationController.play(VolcanoAnimationController.AnimationType.SMOKE);
			this.mAnimationController.play(VolcanoAnimationController.AnimationType.SHAKE_BIG); 
			yield return new WaitForSeconds(5);
		}

		private IEnumerator volcanoEruptionCoroutine(Symbol[] wilds)
		{
			SoundManager.sharedManager().playEffectFromClip(this.m_VolcanoEruptionSound);
			this.mAnimationController.play(VolcanoAnimationController.AnimationType.SHAKE_BIG); 
			this.mAnimationController.play(VolcanoAnimationController.AnimationType.ERUPTION);
			this.mAnimationController.play(VolcanoAnimationController.AnimationType.METEORS);
			yield return new WaitForSeconds(1);
			List<GameObject> fireBalls = new List<GameObject>();
			GoTweenChain meteorchain = new GoTweenChain();

			int fireBallsCount = 0;
			foreach(Symbol symbol in wilds)
			{
				GameObject meteor = Instantiate(this.m_MeteorObject);
				// Each meteor starts 700 units above its symbol and 50 units lower on z, and stays
				// hidden until its tween begins.
				Vector3 initialPosition = new Vector3(symbol.transform.position.x,symbol.transform.position.y + 700,symbol.transform.position.z-50);
				meteor.transform.position = initialPosition;
				meteor.SetActive(false);
				fireBalls.Add(meteor);

				// One-second move to the symbol's x and y that keeps the meteor's own z.
				GoTween actionTween  = meteor.transform.positionTo(1.0f,new Vector3(symbol.transform.position.x,symbol.transform.position.y,meteor.transform.position.z),false);
				// The tween id is the symbol's index, so the local handlers below can find both
				// the meteor in fireBalls and the symbol in wilds; fireBallsCount advances with
				// the loop, which keeps the two aligned.
				actionTween.id = fireBallsCount;

				// Runs when this meteor's tween starts: shows the meteor, starts its particles and
				// plays the fall sound.
				void onBeginEvent(AbstractGoTween tween)
				{
					fireBalls[tween.id].SetActive(true);
					fireBalls[tween.id].gameObject.GetComponent<ParticleSystem>().Play();
					SoundManager.sharedManager().playEffectFromClip(this.m_MeteorFallSound);
				}
				actionTween.setOnBeginHandler(onBeginEvent);

				// On landing, stops the particles and reveals the wild on the symbol, offset by
				// -10 on z, with the same hidden sprite and sound as the regular path.
				void onCompleteEvent(AbstractGoTween tween)
				{
					fireBalls[tween.id].gameObject.GetComponent<ParticleSystem>().Stop();

					GameObject animationParent = Instantiate(this.m_WildAnimation);
					animationParent.transform.position = wilds[tween.id].transform.position + new Vector3(0, 0, -10);
					animationParent.transform.parent = wilds[tween.id].transform;
					wilds[tween.id].sprite.gameObject.SetActive(false);
					SoundManager.sharedManager().playEffectAndBlockForInterval(this.m_WildTransformSound, "wildReveal", 0.2f);
				}
				actionTween.setOnCompleteHandler(onCompleteEvent);

				// Appended in symbol order, so the chain plays the meteors one after another
				// rather than all together.
				meteorchain.append(actionTween);

				fireBallsCount++;
			}
			meteorchain.play();
			// Resumes only once the whole chain, including the last complete handler, has
			// finished.
			yield return StartCoroutine(meteorchain.waitForCompletion());

			fireBalls.Clear();
			yield return null;
		}

		/// <summary>
		/// Makes two passes: the first counts SPECIAL_WILD entries to size the array, and the
		/// second fills the array from the end. Example: entries A, B and C of that type give a
		/// length of 3; A goes to index 2, B to 1 and C to 0, so the result is [C, B, A].
		/// </summary>
		private Symbol[] getSymbolsToWildArray(List<MatchAnySideExperienceSymbolData> symbolList)
		{
			int resultArrayLength = 0;
			foreach(MatchAnySideExperienceSymbolData anySideExperienceData in symbolList)
			{
				if(anySideExperienceData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.SPECIAL_WILD)
				{
					resultArrayLength++;
				}
			}
			
			Symbol[] result = new Symbol[resultArrayLength];
			foreach(MatchAnySideExperienceSymbolData anySideExperienceData in symbolList)
			{
				if(anySideExperienceData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.SPECIAL_WILD)
				{
					result[resultArrayLength-1] = anySideExperienceData.symbol;
					resultArrayLength--;
				}
			}
			
			return result;
		}

		/// <summary>
		/// True when at least one entry is NORMAL_WILD. An empty list gives false, and
		/// runSideExperienceAnimation then checks for SPECIAL_WILD.
		/// </summary>
		private bool isRegularWildAnimation(List<MatchAnySideExperienceSymbolData> symbolList)
		{
			foreach(MatchAnySideExperienceSymbolData anySideExperienceData in symbolList)
			{
				if(anySideExperienceData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.NORMAL_WILD)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The same scan for SPECIAL_WILD; if neither type is present, the runner does nothing.
		/// </summary>
		private bool isSpecialWildAnimation(List<MatchAnySideExperienceSymbolData> symbolList)
		{
			foreach(MatchAnySideExperienceSymbolData anySideExperienceData in symbolList)
			{
				if(anySideExperienceData.experienceType == MatchAnySideExperienceSymbolData.matchExperienceType.SPECIAL_WILD)
				{
					return true;
				}
			}
			return false;
		}
	}
}
