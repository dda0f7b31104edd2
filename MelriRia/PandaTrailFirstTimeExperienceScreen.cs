using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Introduces the trail the first time the player opens it; its play button runs onPlayClick
	/// (the trail opens the first challenge and removes this screen).
	/// </summary>
	public class PandaTrailFirstTimeExperienceScreen : MonoBehaviour
	{
		public tk2dUIItem playButton;

		public Action onPlayClick;

		void Start()
		{
			playButton.OnClick += onPlay;
		}

		void onPlay()
		{
			playButton.OnClick -= onPlay;
			if (onPlayClick != null)
			{
				onPlayClick();
			}
		}
	}
}
