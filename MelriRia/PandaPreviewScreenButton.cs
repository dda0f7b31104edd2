using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Marks a button of the machine preview screen (play, close) with the tk2dUIItem that takes
	/// its clicks; the preview screen itself listens to the item.
	/// </summary>
	public class PandaPreviewScreenButton : MonoBehaviour
	{
		public tk2dUIItem m_UiItem;

		void Awake()
		{
			// The item normally sits on the same object as this marker.
			if (m_UiItem == null)
			{
				m_UiItem = GetComponent<tk2dUIItem>();
			}
		}
	}
}
