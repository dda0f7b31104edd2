using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A frame sequence exported from an animation tool, shown on a sprite one frame name after
	/// another at a fixed frame rate, forwards or backwards. It can start by itself, and calls
	/// OnAnimationComplete once the last frame has been shown.
	/// </summary>
	public class AfterEffectAnimation : MonoBehaviour
	{
		public tk2dBaseSprite sprite;
		public List<string> frameNames = new List<string>();
		public float framesPerSecond = 30f;
		public bool playOnStart = true;

		public bool PlayBackwards { get; set; }

		public Action OnAnimationComplete;

		private bool isPlaying;
		private float elapsed;
		private int shownFrame = -1;

		void Start()
		{
			if (playOnStart)
			{
				Play();
			}
		}

		public void Play()
		{
			isPlaying = true;
			elapsed = 0f;
			shownFrame = -1;
			showFrame(0);
		}

		void Update()
		{
			if (!isPlaying)
			{
				return;
			}
			elapsed += Time.deltaTime;
			int frame = (int)(elapsed * framesPerSecond);
			if (frame >= frameNames.Count)
			{
				isPlaying = false;
				if (OnAnimationComplete != null)
				{
					OnAnimationComplete();
				}
				return;
			}
			showFrame(frame);
		}

		private void showFrame(int step)
		{
			if (step == shownFrame || step >= frameNames.Count)
			{
				return;
			}
			shownFrame = step;
			int index = PlayBackwards ? frameNames.Count - 1 - step : step;
			if (sprite != null)
			{
				sprite.SetSprite(frameNames[index]);
			}
		}
	}
}
