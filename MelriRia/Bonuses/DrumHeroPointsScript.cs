/*
 * Animates a floating points label. On Start, it moves up by m_YOffset and grows to 1.5 scale over
 * 0.8 seconds, while a separate fade tween runs on the text. It destroys itself when the move
 * completes.
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
public class DrumHeroPointsScript : MonoBehaviour
{

    public TMPro.TextMeshPro m_Points;
    public float m_YOffset;

    // Use this for initialization
    void Start()
    {
        tweenToUp();
    }

    private void tweenToUp()
    {
		Vector3 newPosition = new Vector3(transform.position.x, transform.position.y + m_YOffset, transform.position.z);
		PositionTweenProperty positionProperty = new PositionTweenProperty (newPosition, false);
        
		ScaleTweenProperty scaleProperty = new ScaleTweenProperty(new Vector3(1.5f, 1.5f, 1f), false);

        GoTween fadeOut = m_Points.Fade(1, 0);

		GoTweenConfig tweenConfig = new GoTweenConfig ();
		tweenConfig.addTweenProperty (positionProperty);
		tweenConfig.addTweenProperty (scaleProperty);

		GoTween tween = new GoTween (this.transform, 0.8f, tweenConfig);

		Go.addTween (tween);
		Go.addTween (fadeOut);

		tween.setOnCompleteHandler ((tween2) => {
			// Destruction follows the movement tween, not the fade.
			Destroy(this.gameObject);

		});

    }
}
}
