using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The symbol side bar on the machine: its fill (progress, 0..1), the reward gathered so far, how
	/// many symbols are collected out of how many, and the sprite of the symbol to collect. A win grows
	/// the bar to the win's progress over GROW_TIME; a full bar flies its reward to the target and
	/// shows the win screen (SymbolSideBarWinScreen prefab) before it ends. The instructions screen
	/// (SymbolSideBarInstructionScreen prefab) opens on request and closes with its button.
	/// </summary>
	public class SymbolSideBarComponent : MonoBehaviour
	{
		public const float GROW_TIME = 0.5f;
		public const float FLY_TIME = 1f;

		public ProgressBar progressBar;
		public tk2dSprite symbolSprite;
		public GameObject rewardTextObject;
		public GameObject countTextObject;
		public GameObject rewardObject;

		public int numberOfSymbolsToCollect;
		public int numberOfSymbolsCollected;

		private float m_Progress;
		private long m_CurrentReward;
		private bool m_IsEnabled = true;

		public float progress
		{
			get { return m_Progress; }
			set
			{
				m_Progress = value;
				if (progressBar != null)
				{
					progressBar.progress = value;
				}
			}
		}

		public long currentReward
		{
			get { return m_CurrentReward; }
			set
			{
				m_CurrentReward = value;
				setText(rewardTextObject, Tools.getNumericFormatString(value));
			}
		}

		public void setIsEnabled(bool isEnabled)
		{
			m_IsEnabled = isEnabled;
			if (progressBar != null)
			{
				progressBar.gameObject.SetActive(isEnabled);
			}
		}

		public void openInstructions()
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("SymbolSideBarInstructionScreen", null);
			if (prefab == null)
			{
				return;
			}
			GameObject screen = Instantiate(prefab);
			SymbolSideBarInstructionScreen instructions = screen.GetComponent<SymbolSideBarInstructionScreen>();
			if (instructions != null && instructions.closeButton != null)
			{
				instructions.closeButton.OnClick += () => Destroy(screen);
			}
		}

		/// <summary>Grows the bar to the win's progress and reward, then calls onEnd.</summary>
		public void prepareForWinAnimtion(List<Symbol> symbols, SymbolSideBarSideExperienceWin win, string resourceRequestTag, Action onEnd)
		{
			StartCoroutine(growRoutine(win.data, onEnd));
		}

		private IEnumerator growRoutine(SymbolSideExperienceData data, Action onEnd)
		{
			float from = m_Progress;
			float time = 0f;
			while (m_IsEnabled && time < GROW_TIME)
			{
				time += Time.deltaTime;
				progress = Mathf.Lerp(from, data.progress, time / GROW_TIME);
				yield return null;
			}
			progress = data.progress;
			currentReward = data.currentReward;
			numberOfSymbolsCollected = data.numberOfSymbolsCollected;
			numberOfSymbolsToCollect = data.numberOfSymbolsToCollect;
			setText(countTextObject, numberOfSymbolsCollected + "/" + numberOfSymbolsToCollect);
			onEnd();
		}

		/// <summary>Flies the reward to the target, shows the win screen and empties the bar; onEnd runs when the screen closes.</summary>
		public void completeExperinceAnimation(Vector3 target, string resourceRequestTag, Action onEnd)
		{
			StartCoroutine(completeRoutine(target, resourceRequestTag, onEnd));
		}

		private IEnumerator completeRoutine(Vector3 target, string resourceRequestTag, Action onEnd)
		{
			if (rewardObject != null)
			{
				Vector3 start = rewardObject.transform.position;
				float time = 0f;
				while (time < FLY_TIME)
				{
					time += Time.deltaTime;
					rewardObject.transform.position = Vector3.Lerp(start, target, time / FLY_TIME);
					yield return null;
				}
				rewardObject.transform.position = start;
			}
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("SymbolSideBarWinScreen", resourceRequestTag);
			if (prefab != null)
			{
				GameObject screen = Instantiate(prefab);
				SymbolSideBarWinScreen winScreen = screen.GetComponent<SymbolSideBarWinScreen>();
				if (winScreen != null)
				{
					winScreen.winAmount = m_CurrentReward;
				}
				while (screen != null)
				{
					yield return null;
				}
			}
			progress = 0;
			currentReward = 0;
			onEnd();
		}

		private static void setText(GameObject textObject, string text)
		{
			if (textObject == null)
			{
				return;
			}
			ITextComponent textComponent = textObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
			if (textComponent != null)
			{
				textComponent.text = text;
			}
		}
	}
}
