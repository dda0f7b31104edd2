/*
 * Runs a pick-one popup for the symbol-odds scatter change. Construct reads the matching
 * side-experience result, shows the 5, 10 or 15 spins banner and stores the server-chosen symbol.
 * The first button click then reveals that symbol on the clicked button and random decoy symbols
 * on the rest. The other buttons are dimmed, exploded and destroyed, the picked one glides to the
 * center, and the popup shrinks away before onComplete runs. availableItems is filled in Awake and
 * trimmed in Construct, and it holds the decoy pool used by the shuffle and the reveal.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
namespace MelriRia
{
	public class WolvesSymbolOddsScatterChangePopup : MonoBehaviour, IScatterWinScreen
	{
		/// <summary>
		/// Symbols are numbered 1 to itemCount, so with 8 the sprites used are item_01 to item_08.
		/// </summary>
		public int itemCount = 8;

		public List<tk2dUIItem> buttons;

		public SpriteRenderer spins15;

		public SpriteRenderer spins10;

		public SpriteRenderer spins5;

		public ParticleSystem explosion;

		public GameObject icewindLTR;

		public GameObject icewindRTL;

		private GameObject icewindLTRClone;

		private GameObject icewindRTLClone;

		public AudioClip blizardLoop;

		public AudioClip explotionSound;

		public AudioClip winSound;

		public AudioClip howlSound;

		public GameObject center;

		private System.Action onComplete;

		private int selectedSymbolIndex;

		/// <summary>
		/// Holds every symbol number except the chosen one. buttons.Count - 1 must not exceed
		/// itemCount - 1, because each non-selected button takes one entry.
		/// </summary>
		private List<int> availableItems;

		private SymbolOddsScatterChangeSideExperienceResultData data;

		public bool IsAutoSpin { get; set; }

		public void Construct(MachineSettings machineSettings, IWin win, System.Action onComplete)
		{
			foreach (ISideExperienceResultData sideExperienceResultData in win.SideExperienceResultData)
			{
				if (sideExperienceResultData.type == SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE)
				{
					data = (SymbolOddsScatterChangeSideExperienceResultData)sideExperienceResultData;
					// The win amount picks the banner. Any amount other than 5, 10 or 15 leaves
					// all three hidden.
					switch (win.getWinAmount())
					{
					case 5L:
						spins5.gameObject.SetActive(value: true);
						break;
					case 10L:
						spins10.gameObject.SetActive(value: true);
						break;
					case 15L:
						spins15.gameObject.SetActive(value: true);
						break;
					}
					selectedSymbolIndex = data.ChosenSymbol;
					// Awake must already have filled availableItems. Removing the chosen number
					// keeps it from also showing up as a decoy.
					availableItems.Remove(data.ChosenSymbol);
				}
			}
			this.onComplete = onComplete;
		}

		private void Awake()
		{
			availableItems = new List<int>();
			for (int i = 1; i <= itemCount; i++)
			{
				availableItems.Add(i);
			}
			foreach (tk2dUIItem unityItem in buttons)
			{
				unityItem.OnClickUIItem += setSelectedSymbol;
			}
			// Starts collapsed so the tween in Start can grow it to full size in 0.5 s.
			transform.localScale = new Vector3(0f, 0f, 1f);
		}

		private void Start()
		{
			SoundManager.sharedManager().playEffectFromClip(howlSound);
			Go.addTween(transform.scaleTo(0.5f, Vector3.one));
			icewindLTRClone = Instantiate(icewindLTR);
			icewindRTLClone = Instantiate(icewindRTL);
			icewindLTRClone.GetComponent<ParticleSystem>().Play();
			icewindRTLClone.GetComponent<ParticleSystem>().Play();
			SoundManager.sharedManager().playEffectFromClip(blizardLoop);
			// Both wind clones and the blizzard loop end together after 5 s. Invoke finds
			// stopBlizzardSound by name, so the string must match a method on this component.
			Destroy(icewindLTRClone.gameObject, 5f);
			Destroy(icewindRTLClone.gameObject, 5f);
			Invoke("stopBlizzardSound", 5f);
		}

		private void setSelectedSymbol(tk2dUIItem symbol)
		{
			// Unsubscribing every button makes only the first click count.
			foreach (tk2dUIItem button2 in buttons)
			{
				button2.OnClickUIItem -= setSelectedSymbol;
			}
			StartCoroutine(starter(symbol));
		}

		private IEnumerator starter(tk2dUIItem symbol)
		{
			yield return StartCoroutine(runSelectAnimation(symbol));
		}

		private IEnumerator runSelectAnimation(tk2dUIItem selectedButton)
		{
			// The clicked button always shows the server-chosen symbol, whichever button was
			// pressed.
			selectedButton.gameObject.GetComponent<tk2dSprite>().SetSprite("item_0" + selectedSymbolIndex);
			ShuffleList();
			int itemIndex = 0;
			for (int i = 0; i < buttons.Count; i++)
			{
				if (selectedButton != buttons[i])
				{
					tk2dSprite symbol = buttons[i].gameObject.GetComponent<tk2dSprite>();
					// itemIndex only advances for non-selected buttons, so with 8 buttons the 7
					// others take availableItems[0] to availableItems[6].
					symbol.SetSprite("item_0" + availableItems[itemIndex++]);
					symbol.color = new Color(symbol.color.r, symbol.color.g, symbol.color.b, 0.3f);
					// The reveal runs at 0.2 s per button, about 1.4 s for 7 decoys, and is
					// followed by a 1 s pause before the explosions.
					yield return new WaitForSeconds(0.2f);
				}
			}
			yield return new WaitForSeconds(1f);
			for (int i = 0; i < buttons.Count; i++)
			{
				if (selectedButton != buttons[i])
				{
					yield return new WaitForSeconds(0.1f);
					ParticleSystem boomClone = Instantiate(explosion);
					boomClone.transform.position = buttons[i].gameObject.transform.position;
					boomClone.Play();
					SoundManager.sharedManager().playEffectFromClip(explotionSound);
					Destroy(buttons[i].gameObject);
				}
			}
			GoTween moveSelectedSymbolToCenter = selectedButton.gameObject.transform.localPositionTo(2f, center.gameObject.transform.localPosition);
			GoTween scaleSelectedSymbol = selectedButton.gameObject.transform.scaleTo(2f, new Vector3(selectedButton.gameObject.transform.localScale.x + 0.4f, selectedButton.gameObject.transform.localScale.y + 0.4f, selectedButton.gameObject.transform.localScale.z));
			GoTween scaleScreenToZero = base.gameObject.transform.scaleTo(0.5f, new Vector3(0f, 0f, base.gameObject.transform.localScale.z));
			// The chain moves the symbol for 2 s, holds for 2 s, then shrinks the whole popup in
			// 0.5 s. finish starts only when that shrink completes.
			GoTweenChain chain = new GoTweenChain();
			chain.append(moveSelectedSymbolToCenter);
			chain.appendDelay(2f);
			chain.append(scaleScreenToZero);
			scaleScreenToZero.setOnCompleteHandler(delegate
			{
				StartCoroutine(finish());
			});
			SoundManager.sharedManager().playEffectFromClip(winSound);
			chain.play();
		}

		private IEnumerator finish()
		{
			// Short pause after the popup has shrunk. The callback, the spin sound switch and the
			// destroy all happen only when onComplete was set.
			yield return new WaitForSeconds(0.1f);
			if (onComplete != null)
			{
				onComplete();
				SoundManager.sharedManager().crossInSpinSound();
				Destroy(base.gameObject);
			}
		}

		private void ShuffleList()
		{
			// In-place Fisher-Yates shuffle. Each slot i swaps with a random slot from i to the
			// end, and the integer Random.Range excludes the upper bound, so every order is
			// equally likely.
			for (int i = 0; i < availableItems.Count; i++)
			{
				int tempIndex = availableItems[i];
				int randomIndex = Random.Range(i, availableItems.Count);
				availableItems[i] = availableItems[randomIndex];
				availableItems[randomIndex] = tempIndex;
			}
		}
	}
}
