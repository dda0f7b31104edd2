/*
 * Turns horizontal drags into a clamped rotation of the child pivots and recycles pivots that turn
 * past the visible arc. Each frame, Update samples touch 0 or the mouse. While a drag is active,
 * it passes the movement since the last frame to OnScrollDelta, which rotates every pivot and
 * reports each recycled one through OnPivotReset.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public class BonanzaTrailScrollableContent : MonoBehaviour
    {
        public System.Action<BonanzaTrailScrollableContentPivot> OnPivotReset = null;
        public int contentSize = 4;
        public float pivotSpaceAngles = 40;

        private Vector2 m_CurrentSwipe = Vector2.zero;
        private Vector2 m_LastSwipe = Vector2.zero;
        private float m_Scroll = 0;

        private BonanzaTrailScrollableContentPivot[] m_Pivots;
        private bool m_SwipeActive;

        void Awake ()
        {
            m_Pivots = GetComponentsInChildren<BonanzaTrailScrollableContentPivot>();

            Debug.Log (m_Pivots.Length);
        }
        void Start ()
        {
        }
        void Update ()
        {
            if (Input.touches.Length > 0)
            {
                m_CurrentSwipe = Input.GetTouch(0).position;
                m_SwipeActive = (Input.GetTouch(0).phase == TouchPhase.Moved);
            }
            else
            {
                m_CurrentSwipe = Input.mousePosition;
                m_SwipeActive = Input.GetMouseButton(0);
            }

            if (m_SwipeActive)
            {
                OnScrollDelta(m_CurrentSwipe - m_LastSwipe);
            }

            m_LastSwipe = m_CurrentSwipe;
        }

        public BonanzaTrailScrollableContentPivot[] getContentPivots ()
        {
            return m_Pivots;
        }

        void OnDisable ()
        {
        }

        private void OnScrollDelta(Vector2 delta)
        {
            // The rate is 40 degrees per 1137 pixels, with a leftward drag counted as positive: a
            // 1137-pixel drag to the left adds 40 degrees.
            float rotationDelta = 40.0f * (-delta.x / 1137);

            // The total scroll stays within 0 to contentSize*pivotSpaceAngles (0 to 160 by
            // default). The delta is recomputed from the clamped value so the pivots stop at the
            // ends.
            float scroll = Mathf.Clamp (rotationDelta + m_Scroll, 0, contentSize * pivotSpaceAngles);
            rotationDelta = scroll - m_Scroll;
            m_Scroll = scroll;



            foreach (BonanzaTrailScrollableContentPivot t in m_Pivots)
            {
                t.transform.Rotate(0, 0, rotationDelta);
                Quaternion angle = t.transform.localRotation;
                Vector3 inEuler = angle.eulerAngles;
                // A pivot whose angle lands between 80 and 260 has left the visible arc. It jumps
                // back 160 degrees (four 40-degree slots) and its index shifts by 4 to match. For
                // example, 75 plus 10 gives 85, which becomes 285 with the index raised by 4.
                if (inEuler.z > 80.0f)
                {
                    if(t.transform.localRotation.eulerAngles.z < 260.0f)
                    {
                        if(rotationDelta > 0.0f)
                        {
                            t.pivotIndex += 4;
                            t.transform.Rotate(new Vector3(0f, 0f, -160f));
                        }
                        else
                        {
                            t.pivotIndex -= 4;
                            t.transform.Rotate(new Vector3(0f, 0f, 160f));
                        }

                        
                        if (OnPivotReset != null)
                        {
                            OnPivotReset(t);
                        }
                    }
                    
                }
            }
        }
    }
}
