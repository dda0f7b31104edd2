// Stand-in for Vectrosity's Vectrosity.VectorLine and LineType (plug-in not shipped): a line keeps its points, colour,
// width and type and owns the GameObject it would be drawn on; Draw3D draws nothing.
using UnityEngine;

namespace Vectrosity
{
	public enum LineType { Continuous, Discrete }

	public class VectorLine
	{
		public string name;
		public Vector3[] points3;
		public Material material;
		public Color color = Color.white;
		public float lineWidth;
		public LineType lineType;
		public GameObject vectorObject;

		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType)
		{
			this.name = name;
			points3 = points;
			this.material = material;
			lineWidth = width;
			this.lineType = lineType;
			vectorObject = new GameObject(name);
		}

		public void Draw3D()
		{
		}

		public static void Destroy(ref VectorLine line)
		{
			if (line == null) return;
			Object.Destroy(line.vectorObject);
			line = null;
		}
	}
}
