using System;

using UnityEngine;

namespace MelriRia.Bonuses
{
    public class Discus : MonoBehaviour, IProjectile, IClickableButton
    {
        /// <summary>
        /// Event dispatched when the projectile is destroyed with this gameobject
        /// </summary>
        private Action<GameObject> _onDestroyed;

        /// <summary>
        /// Event dispatched when the projectile cannot be destroye and is left the screen
        /// </summary>
        private Action<GameObject> _onLeftScreen;

        /// <summary>
        /// Event dispatched when the projectile flies past the fly by position
        /// </summary>
        private Action<GameObject> _onFlyBy;

        /// <summary>
        /// Flag that indication the item has been fired
        /// </summary>
        private bool discIsFired = false;

        /// <summary>
        /// The speed of the projectile, given trough by the spawner
        /// </summary>
        private float speed;

        /// <summary>
        /// Z Position to fire the FlyBy sound event
        /// </summary>
        private float zToFireFlyBySound;

        /// <summary>
        /// Flag that fly by sound has been played
        /// </summary>
        private bool flyByPlayed;

        private new Rigidbody rigidbody;

        /// <summary>
        /// The direction vector that it is heading
        /// </summary>
        private Vector3 directionVector;

        void OnTriggerEnter(Collider other)
        {
            //destroy if out of screen
            if (other.transform.tag == "catchall")
            {
                if (_onLeftScreen != null)
                {
                    _onLeftScreen(this.gameObject);
                }

                //Destroy
                Destroy(this.gameObject);
            }
        }

        void Awake()
        {
            rigidbody = gameObject.GetComponent<Rigidbody>();
        }

        /// <summary>
        /// Moves the object in the given direction
        /// </summary>
        void Update()
        {
            if (discIsFired)
            {
                
                // The position is decreased, so a positive direction.z moves the disc toward lower
                // z.
                transform.position -= (directionVector * speed) * Time.deltaTime;
            }

            // Runs even before Shoot, but zToFireFlyBySound is 0 until then, so a disc that starts
            // at z 0 or below reports its fly-by at once.
            if (!flyByPlayed)
            {
                if (transform.position.z <= zToFireFlyBySound)
                {
                    flyByPlayed = true;
                    if (_onFlyBy != null)
                    {
                        _onFlyBy(this.gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Event dispatched when the projectile is destroyed with this projectile as params
        /// </summary>
        public Action<GameObject> onDestroyed
        {
            get
            {
                return _onDestroyed;
            }
            set
            {
                _onDestroyed = value;
            }
        }

        /// <summary>
        /// Event dispatched when the projectile isnt destroyed and has left the screen
        /// </summary>
        public Action<GameObject> onLeftScreen
        {
            get
            {
                return _onLeftScreen;
            }
            set
            {
                _onLeftScreen = value;
            }
        }

        /// <summary>
        /// Event dispatched when the projectile flies past the fly by position
        /// </summary>
        public Action<GameObject> onFlyBy
        {
            get
            {
                return _onFlyBy;
            }
            set
            {
                _onFlyBy = value;
            }
        }

        /// <summary>
        /// Fires the projectile
        /// </summary>
        public void Shoot(float speed, Vector3 direction, float whenToFireFlyBySound)
        {
            directionVector = direction;
            this.speed = speed;
            zToFireFlyBySound = whenToFireFlyBySound;
            discIsFired = true;
        }

        /// <summary>
        /// Called when the user has clicked on the projectile
        /// </summary>
        public void Clicked()
        {
            // The destroyed event fires before Destroy, so a listener can still read the disc's
            // position.
            if (_onDestroyed != null)
            {
                _onDestroyed(this.gameObject);
            }
            //Destroy
            Destroy(this.gameObject);
        }
    }
}
