using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The arrow shown at the top or bottom edge of the trail when the player's marker is far out
	/// of view; clicking it scrolls back to the player.
	/// </summary>
	public class PandaTrailDistanceMarkerScript : MonoBehaviour
	{
		public tk2dUIItem markerButton;
		public GameObject arrowObject;
		public Transform upperCorner;
		public Transform lowerCorner;

		public event Action onDistanceMarkerClick;

		private void Awake()
		{
			if (markerButton != null)
			{
				markerButton.OnClick += onClick;
			}
		}

		private void onClick()
		{
			if (onDistanceMarkerClick != null)
			{
				onDistanceMarkerClick();
			}
		}

		public void pointArrowObjectDown()
		{
			arrowObject.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
		}

		public void pointArrowObjectUp()
		{
			arrowObject.transform.localRotation = Quaternion.identity;
		}

		public void positionMarkerAtLowerCorner()
		{
			transform.position = lowerCorner.position;
		}

		public void positionMarkerAtUpperCorner()
		{
			transform.position = upperCorner.position;
		}
	}
}
