using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen a lobby shows before it opens a machine: the lobby's "PreviewScreen" frame
	/// holding the machine's own description prefab. Playing runs onPlay, dismissing runs
	/// onClose; exactly one of them runs, once.
	/// </summary>
	public abstract class AbstractPreviewScreen : MonoBehaviour
	{
		public const string PREFAB_NAME = "PreviewScreen";

		protected Player player;
		protected MachineSettings machineSettings;
		protected GameObject machineDescription;

		private Action onPlay;
		private Action onClose;
		private bool answered;

		/// <summary>
		/// Opens the lobby's preview frame under parent with an instance of previewPrefab (the
		/// machine's description) inside it. Without a frame in the lobby the machine opens at once.
		/// </summary>
		public static AbstractPreviewScreen Create(GameObject parent, string lobbyTag, Player player, Action onPlay, GameObject previewPrefab, MachineSettings settings, Action onClose)
		{
			GameObject framePrefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME, lobbyTag);
			if (framePrefab == null)
			{
				LogManager.sharedManager.LogError("AbstractPreviewScreen: no " + PREFAB_NAME + " prefab for " + lobbyTag);
				if (onPlay != null)
				{
					onPlay();
				}
				return null;
			}

			GameObject screenObject = Instantiate(framePrefab) as GameObject;
			if (parent != null)
			{
				screenObject.transform.parent = parent.transform;
			}

			AbstractPreviewScreen screen = (AbstractPreviewScreen)screenObject.GetComponent(typeof(AbstractPreviewScreen));
			screen.player = player;
			screen.machineSettings = settings;
			screen.onPlay = onPlay;
			screen.onClose = onClose;
			if (previewPrefab != null)
			{
				screen.machineDescription = Instantiate(previewPrefab) as GameObject;
				screen.machineDescription.transform.parent = screen.descriptionParent;
				screen.machineDescription.transform.localPosition = Vector3.zero;
			}
			screen.Construct();
			return screen;
		}

		/// <summary>
		/// Where the machine's description is placed.
		/// </summary>
		protected virtual Transform descriptionParent
		{
			get { return transform; }
		}

		/// <summary>
		/// Runs once player, machineSettings and machineDescription are set.
		/// </summary>
		protected abstract void Construct();

		/// <summary>
		/// The screen closes; the machine opens after.
		/// </summary>
		protected void Play()
		{
			answer(onPlay);
		}

		/// <summary>
		/// The screen closes without opening the machine.
		/// </summary>
		protected void Dismiss()
		{
			answer(onClose);
		}

		void answer(Action callback)
		{
			if (answered)
			{
				return;
			}
			answered = true;

			Screen screen = GetComponent<Screen>();
			if (screen != null)
			{
				screen.Close(() =>
				{
					if (callback != null)
					{
						callback();
					}
				});
			}
			else
			{
				Destroy(gameObject);
				if (callback != null)
				{
					callback();
				}
			}
		}
	}
}
