/*
 * Animates a points label once it starts. The object rises by m_YOffset and grows to 1.5 scale
 * over 0.8 seconds while a fade tween runs on its text. The object destroys itself when the rise
 * completes.
 */
using UnityEngine;
using TMPro;

namespace MelriRia.Bonuses
{
    public class CauldronFillingPointsScript : MonoBehaviour 
    {
        public TextMeshPro m_Points;
        public float m_YOffset;


        // Use this for initialization
        void Start () {
            tweenToUp();
        }

        void tweenToUp()
        {
            Vector3 endingPos;
            endingPos = new Vector3(this.transform.position.x, this.transform.position.y + m_YOffset, this.transform.position.z);
            PositionTweenProperty posProp = new PositionTweenProperty(endingPos);

            ScaleTweenProperty scaleProp = new ScaleTweenProperty(new Vector3(1.5f, 1.5f, 1));
            GoTween fadeTween = m_Points.Fade(1f, 0f);
            GoTweenConfig flyUpConfing = new GoTweenConfig();
            flyUpConfing.addTweenProperty(posProp);
            flyUpConfing.addTweenProperty(scaleProp);
            GoTween flyUpGoTween = new GoTween(this.transform, 0.8f, flyUpConfing);
            Go.addTween(flyUpGoTween);
            Go.addTween(fadeTween);

            // Destruction follows the 0.8-second move tween, not the fade.
            flyUpGoTween.setOnCompleteHandler( tween2 => 
            {
                Destroy(this.gameObject);
            });
        }
    }
}
