/*
 * Slides an ad image in from the right edge of the main camera's view and back out, and opens the
 * ad's URL when it is tapped. loadAd must run first: it sets the sprite, records the view edge and
 * the sprite bounds, and parks the slider just off-screen. ShowSlider and hideSlider then tween
 * between that spot and one where the sprite sits flush with the right edge. The isHidden flag
 * makes each call act only when the state actually changes.
 */
using UnityEngine;
using System;

public class AdSlider : MonoBehaviour 
{   
	public tk2dUIItem   btn_icon;
	public GameObject   s_icon;
	public GameObject   o_particle;
    
	/// <summary>
	/// Starts true, so hideSlider does nothing until ShowSlider has run.
	/// </summary>
	private bool        isHidden    = true;

    private Bounds      o_BGBounds;
    private Vector3     o_rightEdgeOfView;

    private AdData      adData;
    private Action      onClicked;
    
    private void Start()
	{   
	}

	public void loadAd(Texture2D texture, AdData adData, Action onImageClicked)
    {
		onClicked += onImageClicked;
        
        s_icon.GetComponent<BoxCollider>().size          = new Vector2(texture.width, texture.height);
		// Pixels-per-unit of 1 makes one world unit per texture pixel, so a 200-pixel-wide texture
		// gives bounds.extents.x of 100, matching the collider size.
		s_icon.GetComponent<SpriteRenderer>().sprite     = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1);

        this.adData                             = adData;

        o_rightEdgeOfView                       = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0.5f, 0));

        o_BGBounds 								= s_icon.GetComponent<SpriteRenderer>().bounds;
        // Putting the centre half a width past the view's right edge leaves the left edge exactly
        // on that edge, fully off-screen.
        transform.position                      = new Vector3(o_rightEdgeOfView.x + o_BGBounds.extents.x, Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.5f, 0)).y, transform.position.z);

        btn_icon.OnClick                        += onIconPressed;
    }

    void onIconPressed()
    {
        Application.OpenURL(this.adData.AdURL);

        hideSlider(1f);

        if (this.onClicked != null)
        {            
            this.onClicked();        
        }
    }

    public void hideSlider(float duration)
	{
		if (!isHidden)
		{
			isHidden = true;
			Vector3 nextPosition = new Vector3(o_rightEdgeOfView.x + o_BGBounds.extents.x, gameObject.transform.position.y, gameObject.transform.position.z);
			GoTweenConfig config = new GoTweenConfig();
			PositionTweenProperty posTween = new PositionTweenProperty(nextPosition, false, false);
			config.addTweenProperty(posTween);
			config.setEaseType(GoEaseType.ExpoOut);
			GoTween tween = new GoTween(transform, duration, config , (AbstractGoTween tween2) => {
				// ShowSlider may run during this tween; the button is disabled only if the slider
				// is still hidden.
				if (isHidden)
				{
					btn_icon.gameObject.SetActive(false);
				}
			});
			Go.addTween(tween);
		}
    }

	public void ShowSlider(float duration)
	{
		if (isHidden)
		{
			isHidden = false;
			btn_icon.gameObject.SetActive(true);
			// The centre moves half a width inside the edge, so the sprite's right side lines up
			// with the view's right edge.
			Vector3 nextPosition = new Vector3(o_rightEdgeOfView.x - o_BGBounds.extents.x, transform.position.y, transform.position.z);
			GoTweenConfig config = new GoTweenConfig();
			PositionTweenProperty posTween = new PositionTweenProperty(nextPosition, false, false);
			config.addTweenProperty(posTween);
			config.setEaseType(GoEaseType.ExpoOut);
			GoTween tween = new GoTween(transform, duration, config, (AbstractGoTween tween2) => {
			});
			Go.addTween(tween);
		}
	}
}
