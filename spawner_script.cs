using UnityEngine;

public class spawner_script : MonoBehaviour {

	public GameObject bubble;

	// Use this for initialization
	void Start () {
		// Spawns one bubble at a fixed point when the scene starts.
		Instantiate (bubble, new Vector3 (600.0f,300.0f,-10.0f), Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
