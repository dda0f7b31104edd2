using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen that celebrates a new level and its bonus. Create shows the machine's level-up
	/// screen (from the "SceneLevelUp" scene the machine loaded, or from its "LevelUpScreen"
	/// prefab) and constructs it; the screen calls onCloseCallback once it closed.
	/// </summary>
	public abstract class AbstarctLevelUpScreen : MonoBehaviour
	{
		public const string PREFAB_NAME = "LevelUpScreen";

		public delegate void OnClose();

		protected Screen screen;

		protected int newLevel;

		protected long bonusAmount;

		protected OnClose onCloseCallback;

		/// <summary>
		/// Whether the machine is spinning automatically while the screen shows.
		/// </summary>
		public bool IsAutoSpin { get; protected set; }

		/// <summary>
		/// Whether the player keeps this screen minimized; a screen that lets the player change it
		/// reports the new choice through onMinimizedValueChanged.
		/// </summary>
		public bool IsMinimized { get; protected set; }

		protected Action<bool> onMinimizedValueChanged;

		/// <summary>
		/// Whether the machine shows a balance tier (the screen may show the tier's reward too).
		/// </summary>
		public bool HasBalanceTier { get; protected set; }

		public abstract void Construct(int newLevel, long bonusAmount, OnClose onCloseCallback);

		/// <summary>
		/// With useScene the level-up screen is the one in the scene already loaded; otherwise it is
		/// instantiated from the prefab of requestTag under parent. Without any screen onClose runs
		/// at once, so the machine goes on.
		/// </summary>
		public static AbstarctLevelUpScreen Create(bool useScene, int newLevel, long bonusAmount, string requestTag, OnClose onClose,
		                                           bool isAutoSpin, bool isMinimized, Action<bool> onMinimizedValueChanged,
		                                           GameObject parent, bool hasBalanceTier)
		{
			AbstarctLevelUpScreen levelUpScreen = null;

			if (useScene)
			{
				levelUpScreen = FindObjectOfType<AbstarctLevelUpScreen>();
			}
			else
			{
				GameObject prefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME, requestTag);
				if (prefab != null)
				{
					GameObject screenObject = Instantiate(prefab) as GameObject;
					if (parent != null)
					{
						screenObject.transform.parent = parent.transform;
					}
					levelUpScreen = (AbstarctLevelUpScreen)screenObject.GetComponent(typeof(AbstarctLevelUpScreen));
				}
			}

			if (levelUpScreen == null)
			{
				LogManager.sharedManager.LogError("AbstarctLevelUpScreen: no level up screen for " + requestTag);
				if (onClose != null)
				{
					onClose();
				}
				return null;
			}

			levelUpScreen.IsAutoSpin = isAutoSpin;
			levelUpScreen.IsMinimized = isMinimized;
			levelUpScreen.onMinimizedValueChanged = onMinimizedValueChanged;
			levelUpScreen.HasBalanceTier = hasBalanceTier;
			levelUpScreen.Construct(newLevel, bonusAmount, onClose);
			return levelUpScreen;
		}
	}
}
