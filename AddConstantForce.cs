using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class AddConstantForce : MonoBehaviour {
	
	[SerializeField]
	private Vector3 CONSTANT_FORCE;
	
	private Rigidbody m_RigidBody;
	
	
	// Use this for initialization
	void Awake () {
		m_RigidBody = GetComponent<Rigidbody>();
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		// Applied in FixedUpdate, so each physics step gets the same force whatever the frame rate.
		m_RigidBody.AddForce(CONSTANT_FORCE);
	}
}
