/*
 * Drives a shader fade value on this object's material as a repeating triangle wave over time.
 */
using UnityEngine;

public class CollectBonusVineAnimationControl : MonoBehaviour {

    private Renderer m_Renderer;
    private const string _FadeOut = "_FadeOut";
    public float speedMult = 1;
    public float animationTime = 6;

    void Start()
    {
        m_Renderer = GetComponent<Renderer>();
    }

    void Update()
    {
        // The value runs from animationTime down to 0 and back up: at Time.time 1.5 with speedMult
        // 1, 1.5 % 6 * 2 - 6 = -3, and Abs gives 3.
        m_Renderer.material.SetFloat(_FadeOut, Mathf.Abs(Time.time * speedMult % animationTime * 2 - animationTime));
    }

}
