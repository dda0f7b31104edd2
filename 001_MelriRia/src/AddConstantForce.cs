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
	
	// Update is called once per frame
	void Update () {
		// Applied in Update, so the force each physics step gets depends on the frame rate.
		m_RigidBody.AddForce(CONSTANT_FORCE);
	}
}
