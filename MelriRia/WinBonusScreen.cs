using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows what the bonus game won; the close button closes it and raises onClosePressed, where
	/// the machine credits the win and goes on.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class WinBonusScreen : MonoBehaviour
	{
		public const string PREFAB_NAME = "WinBonusScreen";

		public tk2dUIItem m_CloseButton;
		public TMPro.TextMeshPro m_WinAmountText;

		public event Action onClosePressed;

		private long bonusWin;

		public long BonusWin
		{
			get { return bonusWin; }
			set
			{
				bonusWin = value;
				if (m_WinAmountText != null)
				{
					m_WinAmountText.text = Tools.getNumericFormatString(bonusWin);
				}
			}
		}

		public static WinBonusScreen Create(string resourceRequestTag, GameObject parent)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME, resourceRequestTag);
			GameObject screenObject = Instantiate(prefab) as GameObject;
			screenObject.transform.parent = parent.transform;
			return screenObject.GetComponent<WinBonusScreen>();
		}

		void Start()
		{
			m_CloseButton.OnClick += onCloseClick;
		}

		void onCloseClick()
		{
			m_CloseButton.OnClick -= onCloseClick;
			GetComponent<Screen>().Close(() =>
			{
				if (onClosePressed != null)
				{
					onClosePressed();
				}
			});
		}
	}
}
