// Stand-in for Unity's UnityEngine physics types (colliders, rigidbodies, collisions, raycasts); physics is not simulated: bodies keep their velocity and the forces added to them, queries find nothing, and collision/trigger messages reach scripts only when code or a test sends them (e.g. SendMessage("OnCollisionEnter2D", new Collision2D(a, b))).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	/// <summary>3D collider: keeps whether it is enabled.</summary>
	public partial class Collider : Component
	{
		private bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	/// <summary>A box of the given local center and size; bounds answers it in world space.</summary>
	public partial class BoxCollider : Collider
	{
		private Vector3 m_Size = new Vector3(1f, 1f, 1f);

		public Vector3 center { get; set; }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		public Bounds bounds
		{
			get { return Renderer.TransformBounds(transform, new Bounds(center, m_Size)); }
		}
	}

	/// <summary>2D collider: keeps its enabled flag (Behaviour) and offset.</summary>
	public partial class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
	}

	public partial class BoxCollider2D : Collider2D
	{
		private Vector2 m_Size = new Vector2(1f, 1f);

		public Vector2 size { get { return m_Size; } set { m_Size = value; } }
	}

	public sealed partial class CircleCollider2D : Collider2D
	{
		private float m_Radius = 0.5f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }
	}

	/// <summary>
	/// Not simulated: keeps its velocity, and the forces added to it. A Force is summed into totalForce
	/// (there is no step that would apply it); an Impulse or VelocityChange changes velocity at once, as in Unity.
	/// </summary>
	public partial class Rigidbody : Component
	{
		private float m_Mass = 1f;

		public Vector3 velocity { get; set; }
		public float mass { get { return m_Mass; } set { m_Mass = value; } }
		public bool isKinematic { get; set; }

		/// <summary>Not simulated: the body is placed there at once.</summary>
		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}

		/// <summary>Sum of the continuous forces added so far.</summary>
		public Vector3 totalForce { get; private set; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Impulse:
					velocity += force / m_Mass;
					break;
				case ForceMode.VelocityChange:
					velocity += force;
					break;
				case ForceMode.Acceleration:
					totalForce += force * m_Mass;
					break;
				default:
					totalForce += force;
					break;
			}
		}
	}

	/// <summary>
	/// Not simulated: keeps its velocity and the forces added to it. A Force is summed into totalForce
	/// (and, at a position, the torque about the body's position into totalTorque); an Impulse changes
	/// velocity (and angularVelocity, in degrees per second) at once, as in Unity.
	/// </summary>
	public sealed partial class Rigidbody2D : Component
	{
		private float m_Mass = 1f;

		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float mass { get { return m_Mass; } set { m_Mass = value; } }
		public bool isKinematic { get; set; }

		public Vector2 totalForce { get; private set; }
		public float totalTorque { get; private set; }

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse)
				velocity += force / m_Mass;
			else
				totalForce += force;
		}

		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
		{
			AddForce(force, mode);
			Vector3 p = transform.position;
			Vector2 arm = new Vector2(position.x - p.x, position.y - p.y);
			float torque = arm.x * force.y - arm.y * force.x;
			if (mode == ForceMode2D.Impulse)
				angularVelocity += torque / m_Mass * Mathf.Rad2Deg;
			else
				totalTorque += torque;
		}
	}

	/// <summary>Keeps whether it is enabled (Behaviour); the joint is not simulated.</summary>
	public sealed partial class HingeJoint2D : Behaviour
	{
	}

	/// <summary>A 3D contact (only carried as data by the flow-graph nodes).</summary>
	public partial class Collision
	{
	}

	/// <summary>
	/// What a 2D collision message carries. The engine would make these; here the code or a test makes
	/// one with the two colliders (collider is the other object's, as seen by the receiver).
	/// </summary>
	public partial class Collision2D
	{
		public Collision2D() { }

		public Collision2D(Collider2D collider, Collider2D otherCollider)
		{
			this.collider = collider;
			this.otherCollider = otherCollider;
		}

		public Collider2D collider { get; private set; }
		public Collider2D otherCollider { get; private set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public partial struct ContactPoint
	{
	}

	public partial struct ContactPoint2D
	{
	}

	/// <summary>The result of a 3D raycast (no query hits anything here).</summary>
	public partial struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	/// <summary>The result of a 2D raycast; converts to false when nothing was hit.</summary>
	public partial struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Vector2 point { get; internal set; }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	/// <summary>Physics is not simulated: a query finds nothing.</summary>
	public static partial class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	/// <summary>Physics is not simulated: a query finds nothing.</summary>
	public static partial class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return default(RaycastHit2D);
		}
	}
}
