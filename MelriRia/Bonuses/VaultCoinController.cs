/*
 * Drives one falling coin or coin bag in the vault bonus. SetScore picks a coin or a bag from the
 * value, sets the sprite and collider to match, and starts a fall tween. On entering any trigger
 * it destroys itself, but it first plays a hit sound and adds its score only when the other
 * collider is named "treasureBox".
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class VaultCoinController : MonoBehaviour
    {
        private const float COIN_FALLING_DURATION_MIN = 1.7f;
        private const float COIN_FALLING_DURATION_MAX = 2.2f;
        private const float BAG_FALLING_DURATION_MIN = 1.2f;
        private const float BAG_FALLING_DURATION_MAX = 1.7f;
        private const float SPEED_TOLERANCE = 40.0f; // Determin the speed of falling objects

        private const float ANGULAR_VELOCITY_RANGE = 150.0f;  // In degree
        private const float RELATIVE_FALLING_ALTITUDE = -1000.0f;

        public float coinRadius, coinYPosition;
        public float bagRadius, bagYPosition;

        public AudioClip coinHit;
        public AudioClip bagHit;

        private CircleCollider2D circleCollider;
        private tk2dSprite sprite;
        private int score;
        private Rigidbody2D rigidbody;
        private bool isCoin;

        void Awake()
        {
            sprite = gameObject.GetComponent<tk2dSprite>();
            circleCollider = GetComponent<CircleCollider2D>();
            rigidbody = gameObject.GetComponent<Rigidbody2D>();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.name == "treasureBox")
            {
                if(isCoin)
                    SoundManager.sharedManager().playEffect(coinHit, null);
                else
                    SoundManager.sharedManager().playEffect(bagHit, null);
                VaultController.instance.AddScore(score);
            }
            Destroy(this.gameObject);
        }

        public void SetScore(int value)
        {
            score = value;

            // Values above 50 and exactly 25 become bags, other values below 50 become coins, and
            // exactly 50 is a coin or a bag at random; for example, 10 gives a coin and 25 a bag.
            if (score > 50 || score == 25)
            {
                SetBagImage(score);
            }
            else if (score < 50)
            {
                SetCoinImage(score);
            }
            else
            {
                if (Random.Range(0, 2) == 0)
                    SetCoinImage(score);
                else
                    SetBagImage(score);
            }
        }

        private void SetBagImage(int score)
        {
            sprite.SetSprite("coinbag-" + score.ToString() + "-hd");
            circleCollider.radius = bagRadius;
            // Only the collider's y offset changes; its x is kept.
            circleCollider.offset = new Vector2(circleCollider.offset.x, bagYPosition);
            // Bags fall over 1.2 to 1.7 s, and coins over 1.7 to 2.2 s, the same distance, so bags
            // fall faster.
            getFallTween(gameObject, Random.Range(BAG_FALLING_DURATION_MIN, BAG_FALLING_DURATION_MAX)).play();
            isCoin = false;
        }

        private void SetCoinImage(int score)
        {
            sprite.SetSprite("coin-" + score.ToString() + "-hd");
            circleCollider.radius = coinRadius;
            circleCollider.offset = new Vector2(circleCollider.offset.x, coinYPosition);
            getFallTween(gameObject, Random.Range(COIN_FALLING_DURATION_MIN, COIN_FALLING_DURATION_MAX)).play();
            isCoin = true;
        }

        /// <summary>
        /// Both tweens are relative and inserted at time 0, so they run together: the object drops
        /// 1000 units while turning by a random whole angle from -180 to 180 degrees, since the int
        /// upper bound of 181 is excluded.
        /// </summary>
        private GoTweenFlow getFallTween(GameObject gameObj, float duration)
        {
            GoTween tween1 = gameObj.transform.positionTo(duration, new Vector3(0f, RELATIVE_FALLING_ALTITUDE, 0f), true);
            GoTween tween2 = gameObj.transform.eulerAnglesTo(duration, new Vector3(0f, 0f, (float)Random.Range(-180, 181)), true);
            GoTweenFlow tweenFlow = new GoTweenFlow();
            tweenFlow.insert(0, tween1);
            tweenFlow.insert(0, tween2);
            return tweenFlow;
        }
    }

}
