// Stand-in for Unity's UnityEngine.Camera (nothing is rendered): keeps its projection settings and does the real screen/viewport/world conversions for a window of Screen's size (or its target texture's).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Orthographic or perspective projection looking along the transform's forward (+z). Screen points are
	/// in pixels from the lower-left corner; their z is the distance in front of the camera.
	/// </summary>
	public sealed partial class Camera : Behaviour
	{
		private float m_OrthographicSize = 5f;
		private float m_FieldOfView = 60f;
		private float m_NearClipPlane = 0.3f;

		public bool orthographic { get; set; }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
		public RenderTexture targetTexture { get; set; }

		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		/// <summary>The first enabled, active camera whose object is tagged "MainCamera" (null when there is none).</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Object.FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.gameObject.activeInHierarchy && camera.gameObject.tag == "MainCamera")
						return camera;
				}
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfExtentsAt(position.z);
			float vx = position.x / pixelWidth * 2f - 1f;
			float vy = position.y / pixelHeight * 2f - 1f;
			return ToWorld(new Vector3(vx * half.x, vy * half.y, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = ToLocal(position);
			Vector2 half = HalfExtentsAt(local.z);
			float vx = half.x != 0f ? local.x / half.x : 0f;
			float vy = half.y != 0f ? local.y / half.y : 0f;
			return new Vector3((vx + 1f) / 2f * pixelWidth, (vy + 1f) / 2f * pixelHeight, local.z);
		}

		/// <summary>A ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
			if (orthographic)
				return new Ray(near, transform.rotation * Vector3.forward);
			return new Ray(near, near - transform.position);
		}

		private float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

		// Half the width and height of the visible area at the given distance in front of the camera.
		private Vector2 HalfExtentsAt(float distance)
		{
			float halfHeight = orthographic
				? m_OrthographicSize
				: distance * (float)Math.Tan(m_FieldOfView * Math.PI / 360.0);
			return new Vector2(halfHeight * aspect, halfHeight);
		}

		private Vector3 ToWorld(Vector3 local)
		{
			return transform.position + transform.rotation * local;
		}

		private Vector3 ToLocal(Vector3 world)
		{
			return Quaternion.Inverse(transform.rotation) * (world - transform.position);
		}
	}
}
