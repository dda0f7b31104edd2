// Stand-in for the GoKit tween engine's GoSpline (plug-in not shipped): a path through a list of nodes, walked at even speed.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path from the first node to the last. With straight lines it joins the nodes with line
/// segments; otherwise three nodes make a quadratic Bézier curve (the middle node is its control
/// point) and any other count a Catmull-Rom curve through every node. buildPath measures the
/// curve so that getPointOnPath(t) is t of the way along it by length.
/// </summary>
public class GoSpline
{
	private const int SAMPLES_PER_SEGMENT = 24;

	private readonly List<Vector3> _nodes;
	private readonly bool _useStraightLines;
	private float[] _sampleParameters;
	private float[] _sampleLengths;

	/// <summary>Length of the path; known once buildPath has run.</summary>
	public float pathLength { get; private set; }

	public GoSpline(List<Vector3> nodes, bool useStraightLines = false)
	{
		_nodes = new List<Vector3>(nodes);
		_useStraightLines = useStraightLines;
	}

	public GoSpline(Vector3[] nodes, bool useStraightLines = false)
	{
		_nodes = new List<Vector3>(nodes);
		_useStraightLines = useStraightLines;
	}

	/// <summary>
	/// Reads path nodes saved as bytes: x, y and z of each node as 4-byte little-endian floats, one
	/// node after another.
	/// </summary>
	public static List<Vector3> bytesToVector3List(byte[] bytes)
	{
		List<Vector3> nodes = new List<Vector3>();
		if (bytes == null)
			return nodes;
		for (int offset = 0; offset + 12 <= bytes.Length; offset += 12)
		{
			nodes.Add(new Vector3(readFloat(bytes, offset), readFloat(bytes, offset + 4), readFloat(bytes, offset + 8)));
		}
		return nodes;
	}

	private static float readFloat(byte[] bytes, int offset)
	{
		int bits = bytes[offset] | (bytes[offset + 1] << 8) | (bytes[offset + 2] << 16) | (bytes[offset + 3] << 24);
		return BitConverter.Int32BitsToSingle(bits);
	}

	/// <summary>Measures the path: a table of length against curve parameter, and the total length.</summary>
	public void buildPath()
	{
		int segments = Math.Max(1, _nodes.Count - 1);
		int samples = segments * SAMPLES_PER_SEGMENT;
		_sampleParameters = new float[samples + 1];
		_sampleLengths = new float[samples + 1];

		Vector3 previous = evaluate(0f);
		float length = 0f;
		for (int i = 1; i <= samples; i++)
		{
			float u = (float)i / samples;
			Vector3 point = evaluate(u);
			float dx = point.x - previous.x, dy = point.y - previous.y, dz = point.z - previous.z;
			length += (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
			_sampleParameters[i] = u;
			_sampleLengths[i] = length;
			previous = point;
		}
		pathLength = length;
	}

	/// <summary>The point t (0 to 1, clamped) of the way along the path by length.</summary>
	public Vector3 getPointOnPath(float t)
	{
		if (_sampleLengths == null)
			buildPath();
		if (t <= 0f)
			return evaluate(0f);
		if (t >= 1f)
			return evaluate(1f);
		if (pathLength <= 0f)
			return evaluate(t);

		float wanted = t * pathLength;
		int low = 0, high = _sampleLengths.Length - 1;
		while (high - low > 1)
		{
			int middle = (low + high) / 2;
			if (_sampleLengths[middle] < wanted)
				low = middle;
			else
				high = middle;
		}
		float span = _sampleLengths[high] - _sampleLengths[low];
		float along = span > 0f ? (wanted - _sampleLengths[low]) / span : 0f;
		float u = _sampleParameters[low] + (_sampleParameters[high] - _sampleParameters[low]) * along;
		return evaluate(u);
	}

	/// <summary>The curve at parameter u (0 to 1); even steps of u are not even steps of length.</summary>
	private Vector3 evaluate(float u)
	{
		int count = _nodes.Count;
		if (count == 0)
			return Vector3.zero;
		if (count == 1)
			return _nodes[0];
		if (u <= 0f)
			return _nodes[0];
		if (u >= 1f)
			return _nodes[count - 1];

		if (!_useStraightLines && count == 3)
			return quadraticBezier(_nodes[0], _nodes[1], _nodes[2], u);

		int segments = count - 1;
		float scaled = u * segments;
		int segment = Math.Min((int)Math.Floor(scaled), segments - 1);
		float local = scaled - segment;
		Vector3 p1 = _nodes[segment];
		Vector3 p2 = _nodes[segment + 1];
		if (_useStraightLines || count == 2)
			return new Vector3(p1.x + (p2.x - p1.x) * local, p1.y + (p2.y - p1.y) * local, p1.z + (p2.z - p1.z) * local);

		// The curve's ends use the end nodes themselves as the outer neighbours.
		Vector3 p0 = _nodes[Math.Max(segment - 1, 0)];
		Vector3 p3 = _nodes[Math.Min(segment + 2, count - 1)];
		return new Vector3(
			catmullRom(p0.x, p1.x, p2.x, p3.x, local),
			catmullRom(p0.y, p1.y, p2.y, p3.y, local),
			catmullRom(p0.z, p1.z, p2.z, p3.z, local));
	}

	private static Vector3 quadraticBezier(Vector3 start, Vector3 control, Vector3 end, float t)
	{
		float a = (1f - t) * (1f - t), b = 2f * (1f - t) * t, c = t * t;
		return new Vector3(
			a * start.x + b * control.x + c * end.x,
			a * start.y + b * control.y + c * end.y,
			a * start.z + b * control.z + c * end.z);
	}

	private static float catmullRom(float p0, float p1, float p2, float p3, float t)
	{
		float t2 = t * t, t3 = t2 * t;
		return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
	}
}
