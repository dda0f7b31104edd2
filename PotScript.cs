/*
 * Shows or hides the pot's renderers and collider, hiding them at Start, and swaps its sprite for
 * the fill levels 0 to 3.
 */
using UnityEngine;

public class PotScript : MonoBehaviour {

	// Use this for initialization
	void Awake() {
	}

	void Start () {
		SetVisible(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetVisible(bool visible)
	{
		foreach(Renderer renderer in GetComponentsInChildren<Renderer>())
        {
			renderer.enabled = visible;
        }
		GetComponent<Renderer>().enabled = visible;
		Collider2D collider = GetComponent<BoxCollider2D>();
		collider.enabled = visible;
  }
	
	public void SetFillLevel(int level)
	{
		// Only levels 0 to 3 are accepted; the sprite name is "pot" followed by the level, so
		// level 2 selects "pot2".
		if(level < 0 || level > 3) {
			MelriRia.LogManager.sharedManager.Log(string.Format("Invalid level value. level={0}", level));
			return;
		}
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		sprite.SetSprite(string.Format("pot{0}", level));
	}
}
