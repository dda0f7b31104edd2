using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One of the choices on the machine preview screen; a click is passed on to whoever listens
	/// (the preview screen that holds the button).
	/// </summary>
	public class PandaPreviewScreenButton : MonoBehaviour
	{
		public tk2dUIItem m_UiItem;

		public event System.Action<PandaPreviewScreenButton> onClick;

		void Start()
		{
			m_UiItem.OnClick += onUiItemClick;
		}

		void OnDestroy()
		{
			if (m_UiItem != null)
			{
				m_UiItem.OnClick -= onUiItemClick;
			}
		}

		private void onUiItemClick()
		{
			if (onClick != null)
			{
				onClick(this);
			}
		}
	}
}
