using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Sits on a prefab (such as a machine's menu) whose parts are anchored to screen corners, and
	/// points every camera anchor under it at the camera the prefab is shown with.
	/// </summary>
	public class AnchoredCameraSetter : MonoBehaviour
	{
		public void SetCamera(Camera camera)
		{
			foreach (tk2dCameraAnchor anchor in GetComponentsInChildren<tk2dCameraAnchor>(true))
			{
				anchor.AnchorCamera = camera;
			}
		}
	}
}
