using System;
using UnityEngine;

namespace MelriRia.Bonuses
{
	/// <summary>
	/// A row of clouds in the mythology bonus. While enabled, a tap on one of its clouds makes it
	/// the row's selection and tells the bonus (onCloudSelect); the bonus then shows the pick's
	/// amount on it (Display) or strikes it.
	/// </summary>
	public class CloudRow : MonoBehaviour
	{
		public Action<CloudRow> onCloudSelect;

		private Cloud selectedCloud;
		private bool isEnabled;

		void Start()
		{
			foreach (Cloud cloud in getAllClouds())
			{
				cloud.onCloudClicked += onCloudClicked;
			}
		}

		public Cloud[] getAllClouds()
		{
			return GetComponentsInChildren<Cloud>(true);
		}

		public Cloud GetSelectedCloud()
		{
			return selectedCloud;
		}

		public void Enable()
		{
			isEnabled = true;
		}

		public void Disable()
		{
			isEnabled = false;
		}

		/// <summary>
		/// Shows or hides the highlight of the selected cloud; hiding clears every cloud's.
		/// </summary>
		public void ShowSelected(bool show)
		{
			foreach (Cloud cloud in getAllClouds())
			{
				cloud.ShowSelected(show && cloud == selectedCloud);
			}
		}

		public void Display(int amount)
		{
			if (selectedCloud != null)
			{
				selectedCloud.Display(amount);
			}
		}

		private void onCloudClicked(Cloud cloud)
		{
			if (!isEnabled)
			{
				return;
			}
			selectedCloud = cloud;
			ShowSelected(true);
			if (onCloudSelect != null)
			{
				onCloudSelect(this);
			}
		}
	}
}
