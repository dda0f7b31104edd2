using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby's machine preview: the machine's description, a play button that opens the
	/// machine and a close button.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class PandaPreviewScreen : AbstractPreviewScreen
	{
		public tk2dUIItem playButton;
		public tk2dUIItem closeButton;
		public Transform descriptionHolder;

		protected override Transform descriptionParent
		{
			get { return descriptionHolder != null ? descriptionHolder : transform; }
		}

		protected override void Construct()
		{
			playButton.OnClick += Play;
			if (closeButton != null)
			{
				closeButton.OnClick += Dismiss;
			}
		}
	}
}
