/*
 * A component whose editor gizmo callback draws nothing.
 */
using UnityEngine;

public class SafeZoneViewer : MonoBehaviour
{
	void OnDrawGizmos()
	{
	}
}
