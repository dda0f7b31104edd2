// Stand-in for the GoKit tween engine's GoDummyPath (plug-in not shipped): a component that holds the nodes of a path laid out in a scene.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Holds path nodes set up in a scene; callers build a GoSpline from them.</summary>
public class GoDummyPath : MonoBehaviour
{
	public List<Vector3> nodes = new List<Vector3>();
}
