using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby skin's level-up screen. Besides the close button, the collect button and a tap
	/// anywhere on the screen (screenButton) take the bonus and close it.
	/// </summary>
	public class PandaLevelUpScreen : LevelUpScreen
	{
		public tk2dUIItem collectButton;
		public tk2dUIItem screenButton;

		protected override void Awake()
		{
			base.Awake();
			if (collectButton != null)
			{
				collectButton.OnClick += Close;
			}
			if (screenButton != null)
			{
				screenButton.OnClick += Close;
			}
		}
	}
}
