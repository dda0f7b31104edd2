using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

namespace MelriRia
{

public class SymbolSwappingAnimationController : MonoBehaviour
{
	public GameObject transitionPrefab;
	public GameObject singularTransitionPrefab;
	public AudioClip singularTransitionSound;
	List<GameObject> replacingSymbolsToDestroy;
	MachineSettings m_machineSettings;

	void Awake()
	{
		replacingSymbolsToDestroy = new List<GameObject>();
	}
		
	public void SetMachineSettings(MachineSettings machineSettings)
	{
		m_machineSettings = machineSettings;
	}

	private e_swappingMethod getSymbolSwappingMethod(List<SymbolSwappingSideExperienceSymbolData> symbolsList)
	{
		// All entries are assumed to share one method, so the first entry decides. An empty list
		// gives NONE, and no animation or callback runs.
		if (symbolsList.Count > 0)
		{
			return symbolsList[0].swappingMethod;
		}

		return e_swappingMethod.NONE;
	}


	/// <summary>
	/// Runs the symbol swapping animation
	/// </summary>
	/// <param name="symbolsList">Symbols list to run the transition for</param>
	/// <param name="onCompletion">On completion</param>
	public void RunSymbolSwappingAnimation(List<SymbolSwappingSideExperienceSymbolData> symbolsList, Action onCompletion)
	{
		//figure out which method to animate for and call the appropriate function


		e_swappingMethod swappingMethod = getSymbolSwappingMethod(symbolsList);

		// For NONE, onCompletion is never called, so callers should not wait on it in that case.
		if (swappingMethod.Equals(e_swappingMethod.NON_UNIFORM) || swappingMethod.Equals(e_swappingMethod.UNIFORM))
		{
			//iterate over all symbols and animate each one
			GoTweenFlow globalFlow = new GoTweenFlow();

			foreach (SymbolSwappingSideExperienceSymbolData data in symbolsList)
			{
				// Symbols with shouldChangeSymbol false are skipped, but the flow still completes.
				if (data.shouldChangeSymbol)
				{
					GameObject swappingSymbol = data.swappingSymbol;
					if (transitionPrefab != null)
					{
						//with a little latency, show a transition screen over the swapping symbol. 
						//The swapping symbol should not be showed under the transition effect
						StartCoroutine(runTransitionOnPosition(swappingSymbol.transform.position));
					}

					//lets play the animator and add some sound
					replacingSymbolsToDestroy.Add(swappingSymbol);
					swappingSymbol.GetComponent<tk2dSpriteAnimator>().Play();
					if (swappingSymbol.GetComponent<SoundHolder>() != null)
					{
						SoundManager.sharedManager().playEffectFromClip(swappingSymbol.GetComponent<SoundHolder>().sound);
					}

					GoTween fadeIn = GoKitExtensions.Fade(data.symbol.sprite.GetComponent<tk2dSprite>(), 0.5f, 1);
					GoTween fadeOut = GoKitExtensions.Fade(swappingSymbol.GetComponent<tk2dSprite>(), 0.5f, 0);

					// Both fades start at 0.5s inside the flow, so the old symbol fades out while
					// the new one fades in.
					globalFlow.insert(0.5f, fadeIn);
					globalFlow.insert(0.5f, fadeOut);

				}
			}

			globalFlow.setOnCompleteHandler((tweenRef) =>
			{
				//after everything is done, destory all the vanishing symbols
				foreach (GameObject symbol in replacingSymbolsToDestroy)
				{
					// The 0.5s destroy delay lets the last fade finish drawing before the object
					// is removed.
					GameObject.Destroy(symbol, 0.5f);
				}
				replacingSymbolsToDestroy.Clear();
				if (onCompletion != null)
				{
					onCompletion();
				}
			});

			globalFlow.play();


		}
		else if (swappingMethod.Equals(e_swappingMethod.SINGULAR))
		{
			// In singular mode each entry starts its own chain, and onCompletion is called once,
			// after the last chain finishes.
			int remainingSingularSwaps = symbolsList.Count;
			foreach (SymbolSwappingSideExperienceSymbolData data in symbolsList)
			{
					if (singularTransitionSound != null)
					{
						SoundManager.sharedManager().playEffectAndBlockForInterval(singularTransitionSound, "singularTransition", 1f);
					}


					//i need to get the sprite renderer of this symbol and then animate its opacity delta of 0 to 1 with a transition between sprite
					tk2dSprite symbolSprite = data.symbol.GetComponentInChildren<tk2dSprite>();


					//get all the sprite names from the sprite name of the the symbol to swap to, so i can manually perform a transition betwwen them
					List<string> symbolSpriteNames = m_machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)Enum.Parse(typeof(OddsData.SYMBOLS), data.endSymbol));

					GoTweenChain fadeAndChangeSprite = new GoTweenChain();
					GoTween fadeTo0 = symbolSprite.Fade(0.75f, 0.0f);
					GoTween fadeTo100 = symbolSprite.Fade(0.75f, 1.0f);
							
			
					fadeTo0.setOnCompleteHandler(tween =>
					{
						// The sprite is swapped at full transparency, between the fade to 0 and
						// the fade to 1, so the change is not visible.
						symbolSprite.SetSprite(symbolSpriteNames[0]);
					});			

					fadeTo100.setOnCompleteHandler( (tween) =>
					{
						remainingSingularSwaps--;
						if (remainingSingularSwaps == 0)
						{
							StartCoroutine(delayGivingBackControlRoutine(onCompletion));
						}
					});
				
					fadeAndChangeSprite.append(fadeTo0).append(fadeTo100);

					GameObject transitionSymbol = GameObject.Instantiate(singularTransitionPrefab) as GameObject;
					// A z offset of +4 places this effect behind the symbol, unlike
					// runTransitionOnPosition, which uses -4.
					transitionSymbol.transform.position = data.symbol.transform.position + new Vector3(0, 0, 4);
					transitionSymbol.GetComponent<SymbolSwappingSingularAnimationScript>().startAnimation();
					// The 1.7s lifetime covers the two 0.75s fades plus the 0.2s delay before
					// control returns.
					GameObject.Destroy(transitionSymbol, 1.7f);

					fadeAndChangeSprite.play();
				}


		}
	}

	//we have an issue with collision with symbols and so, we wait a little more before giving back control to the game
	IEnumerator delayGivingBackControlRoutine(Action onCompletion)
	{
		// The extra 0.2s before onCompletion comes from the symbol collision issue noted above.
		yield return new WaitForSeconds(0.2f);
		if (onCompletion != null)
		{
			onCompletion();
		}
	}

	IEnumerator runTransitionOnPosition(Vector3 position)
	{
		yield return new WaitForSeconds(0.5f);
		GameObject transitionSymbol = null;
		transitionSymbol = GameObject.Instantiate(transitionPrefab) as GameObject;
		// The transition prefab must carry a SoundHolder, otherwise this line throws.
		AudioClip transitionSound = transitionSymbol.GetComponent<SoundHolder>().sound;
		if (transitionSound != null)
		{
			SoundManager.sharedManager().playEffectAndBlockForInterval(transitionSound, "transition", 1f);
		}
		//make sure the transition occurs over the symbol
		transitionSymbol.transform.position = position + new Vector3(0, 0, -4);
		GameObject.Destroy(transitionSymbol, 0.8f);
	}
}


}
