using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The player's marker on the trail: the node it stands on, and a hover that bobs it up and
	/// down while it rests.
	/// </summary>
	public class PandaTrailMarkerScript : MonoBehaviour
	{
		public float hoverHeight = 10f;
		public float hoverTime = 0.6f;

		public PandaTrailNode currentMarkerNode;

		public bool isHovering { get; private set; }

		private GoTween hoverTween;

		public void startHoverAnimation()
		{
			stopHoverAnimation();
			isHovering = true;
			hoverTween = new GoTween(transform, hoverTime, new GoTweenConfig()
				.localPosition(new Vector3(0f, hoverHeight, 0f), true)
				.setIterations(-1, GoLoopType.PingPong));
			Go.addTween(hoverTween);
		}

		public void stopHoverAnimation()
		{
			if (hoverTween != null)
			{
				hoverTween.destroy();
				hoverTween = null;
			}
			isHovering = false;
		}

		private void OnDestroy()
		{
			stopHoverAnimation();
		}
	}
}
