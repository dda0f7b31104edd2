using UnityEngine;
using System.Collections;

public class starbubble_controller : MonoBehaviour {

	private float y = 661.0f;

	// Use this for initialization
	void Start () {
		StartCoroutine(this.moveY());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Moves down 5 units every 0.2 seconds at a fixed x, forever, starting from y 661.
	/// </summary>
	private IEnumerator moveY() {
		for (; ; ) {
			this.y -= 5.0f;
			base.gameObject.transform.position = new Vector3(300.0f, y, -10.0f);
			yield return new WaitForSeconds(0.2f);
		}
	}
}
