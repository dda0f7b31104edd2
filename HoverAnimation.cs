/*
 * Bobs the object up and down on a sine wave of height hoverRadius. Each frame adds only the
 * change since the last offset, so other changes to localPosition are kept.
 */
using UnityEngine;

public class HoverAnimation : MonoBehaviour
{
    public float hoverRadius = 1.0f;
    public float speedMultiplier = 1.0f;


    private Vector3 m_Vector = Vector3.zero;
    private float m_LastValue;

    void Start ()
    {
    }
    void Update ()
    {
        float hoverV = Mathf.Sin(Time.time * speedMultiplier) * hoverRadius;

        m_Vector = transform.localPosition;
        m_Vector.y += hoverV - m_LastValue;

        transform.localPosition = m_Vector;

        m_LastValue = hoverV;
    }
}
