/*
 * Raises OnSwipeDelta each frame with the pointer's movement since the previous frame, while touch
 * 0 is down or the left mouse button is held.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public class SwipeControl : MonoBehaviour {
        public tk2dUICamera m_Camera;

        public event Action <Vector2> OnSwipeDelta;

        private Vector2 m_CurrentSwipe = Vector2.zero;
        private Vector2 m_LastSwipe = Vector2.zero;
        private bool m_SwipeActive;


        void Awake ()
        {
        }
        void Start ()
        {
        }
        void Update ()
        {
            if (Input.touches.Length > 0)
            {
                m_CurrentSwipe = Input.GetTouch(0).position;
                // On touch Began the last position is reset, so the first delta of a new touch is
                // zero rather than a jump from the old position.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    m_LastSwipe = m_CurrentSwipe;
                }
                m_SwipeActive = (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Began);
            }
            else
            {
                m_CurrentSwipe = Input.mousePosition;
                m_SwipeActive = Input.GetMouseButton(0);
            }

            if (m_SwipeActive && OnSwipeDelta != null)
            {
                // Skipped when no listener is subscribed.
                OnSwipeDelta(m_CurrentSwipe - m_LastSwipe);
            }

            // Updated every frame, even when idle, so a mouse delta never spans more than one
            // frame.
            m_LastSwipe = m_CurrentSwipe;
        }
    }
}
