using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The debug frame rate display (the "FPSCounter" prefab): every half second it shows the
	/// frames per second counted over that time on the text beside it.
	/// </summary>
	public class FPSCounter : MonoBehaviour
	{
		public float updateInterval = 0.5f;

		private ITextComponent text;
		private float elapsed;
		private int frames;

		void Awake()
		{
			text = (ITextComponent)GetComponentInChildren(typeof(ITextComponent));
		}

		void Update()
		{
			elapsed += Time.deltaTime;
			frames++;

			if (elapsed >= updateInterval)
			{
				float fps = frames / elapsed;
				frames = 0;
				elapsed = 0f;

				if (text != null)
				{
					text.text = Mathf.RoundToInt(fps).ToString() + " FPS";
				}
			}
		}
	}
}
