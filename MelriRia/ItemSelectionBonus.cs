using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A pick bonus played with items (ItemSelectionBonusItem) under this object: the results
	/// generator component beside it splits the score into one entry per pick, the animation
	/// component beside it shows each pick, and after the last entry the game-over animation runs
	/// and the score is handed back.
	/// </summary>
	public class ItemSelectionBonus : AbstractBonus
	{
		/// <summary>
		/// The entries drawn for this round, in the order the picks reveal them.
		/// </summary>
		public List<BonusResultEntry> resultsAsList { get; private set; }

		/// <summary>
		/// The score the round pays.
		/// </summary>
		public int resultScore { get; private set; }

		private IItemSelectionAnimationComponent animationComponent;
		private Action<int> onBonusEnd;
		private int nextResultIndex;
		private bool isPicking;

		public override void StartBonus(int scoreAmount, Action<int> onBonusEnd)
		{
			this.onBonusEnd = onBonusEnd;
			resultScore = scoreAmount;
			IResultGeneretorComponent generator = GetComponent(typeof(IResultGeneretorComponent)) as IResultGeneretorComponent;
			resultsAsList = generator.generate(scoreAmount);
			nextResultIndex = 0;

			animationComponent = GetComponent(typeof(IItemSelectionAnimationComponent)) as IItemSelectionAnimationComponent;
			animationComponent.init();
			foreach (ItemSelectionBonusItem item in GetComponentsInChildren<ItemSelectionBonusItem>(true))
			{
				item.onItemPressed = onItemPressed;
			}
			animationComponent.PlayGameStartAnimation(delegate()
			{
				isPicking = true;
			});
			// Animations without an intro leave picking open from the start.
			isPicking = true;
		}

		/// <summary>
		/// One pick reveals the next entry; further picks wait until its animation is done.
		/// </summary>
		private void onItemPressed(ItemSelectionBonusItem item)
		{
			if (!isPicking || nextResultIndex >= resultsAsList.Count)
			{
				return;
			}
			isPicking = false;
			BonusResultEntry result = resultsAsList[nextResultIndex];
			nextResultIndex++;
			animationComponent.animateAction(result, item, delegate()
			{
				if (nextResultIndex < resultsAsList.Count)
				{
					isPicking = true;
					return;
				}
				animationComponent.playGameOverAnimation(endBonus);
			});
		}

		private void endBonus()
		{
			Screen screen = GetComponent<Screen>();
			if (screen != null)
			{
				screen.Close(delegate()
				{
					reportWin();
				});
			}
			else
			{
				reportWin();
			}
		}

		private void reportWin()
		{
			if (onBonusEnd != null)
			{
				onBonusEnd(resultScore);
			}
		}
	}
}
