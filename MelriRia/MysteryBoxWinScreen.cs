using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows what a mystery box won; the collect button closes it and onClose runs after.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class MysteryBoxWinScreen : MonoBehaviour
	{
		public const string PREFAB_NAME = "MysteryBoxWinScreen";

		public tk2dUIItem collectButton;
		public TMPro.TextMeshPro winAmountText;

		private Action onClose;

		/// <summary>
		/// Opens the machine's mystery box win screen under parent. Without the prefab onClose runs
		/// at once, so the machine goes on.
		/// </summary>
		public static MysteryBoxWinScreen Construct(string resourceRequestTag, long winAmount, GameObject parent, Action onClose)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME, resourceRequestTag);
			if (prefab == null)
			{
				LogManager.sharedManager.LogError("MysteryBoxWinScreen: no " + PREFAB_NAME + " prefab for " + resourceRequestTag);
				if (onClose != null)
				{
					onClose();
				}
				return null;
			}
			GameObject screenObject = Instantiate(prefab) as GameObject;
			screenObject.transform.parent = parent.transform;
			MysteryBoxWinScreen screen = screenObject.GetComponent<MysteryBoxWinScreen>();
			screen.onClose = onClose;
			if (screen.winAmountText != null)
			{
				screen.winAmountText.text = Tools.getNumericFormatString(winAmount);
			}
			return screen;
		}

		void Start()
		{
			collectButton.OnClick += onCollect;
		}

		void onCollect()
		{
			collectButton.OnClick -= onCollect;
			GetComponent<Screen>().Close(() =>
			{
				if (onClose != null)
				{
					onClose();
				}
			});
		}
	}
}
