/*
 * Sends a decorative airship back and forth across the screen while it rocks gently. Start
 * computes two points, one beyond each side, parks the ship at the right one and, after ten
 * seconds, begins an endless chain of 30-second linear flights. The completion of each flight's
 * tween starts the next leg in the opposite direction. A separate chain of five-second tweens
 * alternates the tilt, and each leg swaps the sprite and the active particle group to match the
 * heading.
 */
using UnityEngine;
using System.Collections;


namespace MelriRia.GUI
{
    public class LegendSlotsLobbyMoreGamesAirship : MonoBehaviour
    {
        public GameObject _leftParticlesGroup;
        public GameObject _rightParticlesGroup;

        private enum MotionDirection
        {
            LeftToRight,
            RightToLeft
        }

        private enum RotationDirection
        {
            CW,
            CCW
        }

        private Vector3 _rightPosition;
        private Vector3 _leftPosition;

        private tk2dSprite _sprite;

        void Start()
        {
            _sprite = GetComponent<tk2dSprite>();
            // The rocking chain starts at once and runs independently of the flights.
            StartRotateTween(RotationDirection.CW);

            _rightPosition = transform.position;
            // Each side is one sprite width out: x is 1024 plus the width on the right and minus
            // the width on the left, while y and z keep their current values.
            _rightPosition.x = 1024 + GetComponent<Renderer>().bounds.size.x;

            _leftPosition = transform.position;
            _leftPosition.x = -GetComponent<Renderer>().bounds.size.x;

            //We start the airship in an offscreen position, to the right
            transform.position = _rightPosition;

            StartCoroutine(AirshipFlightCoroutine());
        }


        void Update()
        {
        }

        private void StartRotateTween(RotationDirection direction)
        {
            // CW uses +5 degrees about z and CCW uses -5. The completion swaps direction, so the
            // tilt swings between the two without end.
            float rotationAngleDegrees = (direction == RotationDirection.CW) ? 5.0f : -5.0f;

            GoTweenConfig tweenConfig = new GoTweenConfig();

            RotationTweenProperty rotPropW =
                new RotationTweenProperty(new Vector3(0.0f, 0.0f, rotationAngleDegrees), false, true);

            tweenConfig.addTweenProperty(rotPropW);
            tweenConfig.setEaseType(GoEaseType.SineInOut);

            GoTween tween = new GoTween(transform, 5.0f, tweenConfig,
                (tweenx) =>
                {
                    RotationDirection nextDir = (direction == RotationDirection.CW) ? RotationDirection.CCW : RotationDirection.CW;
                    StartRotateTween(nextDir);
                });
            Go.addTween(tween);
        }

        private IEnumerator AirshipFlightCoroutine()
        {
            yield return new WaitForSeconds(10.0f);
            // The first leg runs right to left, matching the starting spot.
            MoveInDirection(MotionDirection.RightToLeft, 30);
        }

        private void Move(MotionDirection direction, float duration)
        {
            // Flips the direction it is given before starting a leg, so the argument names the
            // direction just finished.
            MotionDirection newDirection = (direction == MotionDirection.LeftToRight) ? MotionDirection.RightToLeft : MotionDirection.LeftToRight;

            MoveInDirection(newDirection, duration);
        }


        private void MoveInDirection(MotionDirection direction, float duration)
        {
            Vector3 newTargetPos;

            // Each leg first snaps to its start point, so every leg covers the full span from one
            // side point to the other.
            if (direction == MotionDirection.LeftToRight)
            {
                //setup condition to start moving into the right direction
                transform.position = _leftPosition;
                newTargetPos = _rightPosition;
                _sprite.SetSprite("airship_right");

                // Moving right shows the right particle group; moving left shows the left one.
                _leftParticlesGroup.SetActive(false);
                _rightParticlesGroup.SetActive(true);
            }
            else
            {
                //setup condition to start moving into the left direction
                transform.position = _rightPosition;
                newTargetPos = _leftPosition;
                _sprite.SetSprite("airship_left");

                _leftParticlesGroup.SetActive(true);
                _rightParticlesGroup.SetActive(false);
            }

            GoTweenConfig tweenConfig = new GoTweenConfig();

            PositionTweenProperty posTweenProp =
                new PositionTweenProperty(newTargetPos, false, false);

            tweenConfig.addTweenProperty(posTweenProp);
            tweenConfig.setEaseType(GoEaseType.Linear);

            // Linear easing keeps the speed constant, and the same duration is reused for every
            // following leg.
            GoTween tween = new GoTween(transform, duration, tweenConfig,
                (tweenx) =>
                {
                    MotionDirection nextDirection = (direction == MotionDirection.LeftToRight) ? MotionDirection.RightToLeft : MotionDirection.LeftToRight;
                    MoveInDirection(nextDirection, duration);
                });
            Go.addTween(tween);
        }
    }
}
