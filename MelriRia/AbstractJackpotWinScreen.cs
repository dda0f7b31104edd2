using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen that shows a jackpot win. Create instantiates the machine's "JackpotWinScreen"
	/// prefab under the machine with the win amount; the screen calls OnScreenClose once it closed.
	/// </summary>
	public abstract class AbstractJackpotWinScreen : MonoBehaviour
	{
		public const string PREFAB_NAME = "JackpotWinScreen";

		protected long winAmount;

		/// <summary>
		/// The resource request tag (the machine) the screen loads its sounds with.
		/// </summary>
		protected string resourceRequestTag;

		protected Action OnScreenClose;

		/// <summary>
		/// Shows the win screen of the machine whose resources requestTag names; onClose runs once
		/// the screen closed. Null when the machine has no such prefab (then onClose runs at once).
		/// The screen closes itself after its own delay, so automatic spinning (isAutoSpin) needs
		/// nothing more from it.
		/// </summary>
		public static AbstractJackpotWinScreen Create(string requestTag, GameObject parent, long winAmount, Action onClose, bool isAutoSpin)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME, requestTag);
			if (prefab == null)
			{
				LogManager.sharedManager.LogError("AbstractJackpotWinScreen: no " + PREFAB_NAME + " prefab for " + requestTag);
				if (onClose != null)
				{
					onClose();
				}
				return null;
			}

			GameObject screenObject = Instantiate(prefab) as GameObject;
			if (parent != null)
			{
				screenObject.transform.parent = parent.transform;
			}

			AbstractJackpotWinScreen screen = (AbstractJackpotWinScreen)screenObject.GetComponent(typeof(AbstractJackpotWinScreen));
			screen.resourceRequestTag = requestTag;
			screen.winAmount = winAmount;
			screen.OnScreenClose = () =>
			{
				if (onClose != null)
				{
					onClose();
				}
			};
			return screen;
		}
	}
}
