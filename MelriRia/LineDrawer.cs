using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

namespace MelriRia
{
	/// <summary>
	/// Draws over the reels: a line through points (DrawLine, the machine's pay lines), a still
	/// square line (DrawSquare), and a fire prefab that runs around a square a number of times
	/// (startSquareAnimation), as the scatter build-up does around a reel. The prefabs load under
	/// the machine's resource tag.
	/// </summary>
	public class LineDrawer
	{
		private const float DEFAULT_LINE_WIDTH = 4f;
		private const string FREE_SPINS_PREFAB_SUFFIX = "_FREE_SPINS";

		private string m_ResourceRequestTag;
		private bool m_UseThickLines;
		private GameObject m_SquareAnimationObject;
		private GoTween m_SquareAnimationTween;

		/// <param name="useThickLines">Doubles the width of the lines drawn.</param>
		public LineDrawer(string resourceRequestTag, bool useThickLines)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_UseThickLines = useThickLines;
		}

		/// <summary>
		/// Draws the square with these opposite corners (at the top left's depth); width is in line
		/// width units. A closed square ends where it started.
		/// </summary>
		public VectorLine DrawSquare(Vector3 topLeft, Vector3 bottomRight, Color color, float width, bool closed)
		{
			List<Vector3> points = new List<Vector3>();
			points.Add(topLeft);
			points.Add(new Vector3(bottomRight.x, topLeft.y, topLeft.z));
			points.Add(new Vector3(bottomRight.x, bottomRight.y, topLeft.z));
			points.Add(new Vector3(topLeft.x, bottomRight.y, topLeft.z));
			if (closed)
			{
				points.Add(topLeft);
			}

			return DrawLine("Square", points.ToArray(), color, width);
		}

		/// <summary>Draws a line through the points; width is in line width units.</summary>
		public VectorLine DrawLine(string name, Vector3[] points, Color color, float width)
		{
			float lineWidth = DEFAULT_LINE_WIDTH * width * (m_UseThickLines ? 2f : 1f);
			VectorLine line = new VectorLine(name, points, null, lineWidth, LineType.Continuous);
			line.color = color;
			line.Draw3D();
			return line;
		}

		/// <summary>
		/// Runs the fire prefab of the event from the first corner around the square (corners in
		/// drawing order) amountOfLoops times over duration. A running square animation is stopped
		/// first. Free spins use the event's free spins prefab when the machine has one.
		/// </summary>
		public void startSquareAnimation(Vector3 first, Vector3 second, Vector3 third, Vector3 fourth, float duration, int amountOfLoops, bool isFreeSpin, FireLineDrawEvent drawEvent)
		{
			stopSquareAnimation();

			GameObject prefab = null;
			if (isFreeSpin)
			{
				prefab = ResourceManager.sharedManager.LoadPrefab(drawEvent.ToString() + FREE_SPINS_PREFAB_SUFFIX, m_ResourceRequestTag);
			}
			if (prefab == null)
			{
				prefab = ResourceManager.sharedManager.LoadPrefab(drawEvent.ToString(), m_ResourceRequestTag);
			}
			if (prefab == null)
			{
				return;
			}

			List<Vector3> path = new List<Vector3>();
			path.Add(first);
			for (int loop = 0; loop < Mathf.Max(1, amountOfLoops); loop++)
			{
				path.Add(second);
				path.Add(third);
				path.Add(fourth);
				path.Add(first);
			}

			m_SquareAnimationObject = GameObject.Instantiate(prefab);
			m_SquareAnimationObject.transform.position = first;
			GoSpline spline = new GoSpline(path, true);
			spline.buildPath();
			m_SquareAnimationTween = m_SquareAnimationObject.transform.FollowPath(duration, spline);
			GameObject animationObject = m_SquareAnimationObject;
			m_SquareAnimationTween.setOnCompleteHandler(tween =>
			{
				GameObject.Destroy(animationObject);
				if (m_SquareAnimationObject == animationObject)
				{
					m_SquareAnimationObject = null;
					m_SquareAnimationTween = null;
				}
			});
			Go.addTween(m_SquareAnimationTween);
		}

		/// <summary>Stops and removes the running square animation, if any.</summary>
		public void stopSquareAnimation()
		{
			if (m_SquareAnimationTween != null)
			{
				m_SquareAnimationTween.destroy();
				m_SquareAnimationTween = null;
			}
			if (m_SquareAnimationObject != null)
			{
				GameObject.Destroy(m_SquareAnimationObject);
				m_SquareAnimationObject = null;
			}
		}
	}
}
