using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Draws a line that travels along a path of points, segment by segment, at a set time per
	/// segment and in a set color, once told to start.
	/// </summary>
	public interface IAnimatedLineDrawer
	{
		void SetMovementPoints(Vector3[] points);
		void SetMovementSpeedPerSegment(float secondsPerSegment);
		void SetColor(Color color);
		void startMoving();
	}
}
