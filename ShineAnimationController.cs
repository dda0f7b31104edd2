/*
 * Scrolls the material's _ScrollX value every frame to animate a shine across the sprite.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ShineAnimationController : MonoBehaviour
{
    Renderer m_Renderer;

    const string ScrollX = "_ScrollX";

    public float speedMult = 1;
    public float animationTime = 6;

    private void Awake()
    {
        m_Renderer = GetComponent<Renderer>();
    }

    void Update()
    {
        // Falls from 1 to 1 - animationTime, then wraps; the default cycle is six seconds.
        m_Renderer.material.SetFloat(ScrollX, -((Time.time * speedMult) % animationTime - 1));
    }
}
