using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The hourly coin store bonus button inside a store screen. The owner sets whether the bonus
	/// can be collected and its amount; a press while collectable raises onCollect.
	/// </summary>
	public class CoinStoreCollectComponent : MonoBehaviour
	{
		public tk2dUIItem collectButton;
		public GameObject collectAmountTextObj;
		public GameObject readyState;
		public GameObject waitingState;
		public CoinStoreCollectIndicationAnimation indicationAnimation;

		public event Action onCollect;

		private bool m_CanCollect;

		void Awake()
		{
			if (collectButton != null)
			{
				collectButton.OnClick += onCollectPressed;
			}
		}

		public void setCollectState(bool canCollect, bool hasTakenCoinStoreBonusBefore)
		{
			onStateChange(canCollect);
			if (canCollect && indicationAnimation != null)
			{
				indicationAnimation.runStartAnimation(hasTakenCoinStoreBonusBefore);
			}
		}

		/// <summary>
		/// Switches between the ready and the waiting look; the button only collects when ready.
		/// </summary>
		public void onStateChange(bool canCollect)
		{
			m_CanCollect = canCollect;
			if (readyState != null)
			{
				readyState.SetActive(canCollect);
			}
			if (waitingState != null)
			{
				waitingState.SetActive(!canCollect);
			}
		}

		public void setCollectAmount(long amount)
		{
			if (collectAmountTextObj == null)
			{
				return;
			}
			ITextComponent text = collectAmountTextObj.GetComponent(typeof(ITextComponent)) as ITextComponent;
			if (text != null)
			{
				text.text = Tools.getNumericFormatString(amount);
			}
		}

		private void onCollectPressed()
		{
			if (m_CanCollect && onCollect != null)
			{
				onCollect();
			}
		}
	}
}
