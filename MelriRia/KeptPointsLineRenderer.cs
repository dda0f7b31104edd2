/*
 * Keeps a two-point LineRenderer stretched between two transforms, also in edit mode, by copying
 * their world positions every frame. The line is left as it is while either transform is
 * unassigned.
 */
using UnityEngine;

namespace MelriRia
{
	[ExecuteInEditMode, RequireComponent(typeof(LineRenderer))]
	public class KeptPointsLineRenderer : MonoBehaviour {

		LineRenderer myLineRenderer;
		
		public Transform firstPoint;
		public Transform secondPoint;

		void Start () {
			myLineRenderer = GetComponent<LineRenderer>();
		}

		void Update () {
			if(firstPoint != null && secondPoint != null)
			{
				myLineRenderer.SetPosition(0, firstPoint.transform.position);
		   		myLineRenderer.SetPosition(1, secondPoint.transform.position);
			}
		}
	}
}
