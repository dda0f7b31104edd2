using UnityEngine;

/// <summary>
/// Empty behaviour; it holds no challenge data.
/// </summary>
public class IChallengeData : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
