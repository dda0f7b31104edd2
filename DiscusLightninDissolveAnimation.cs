/*
 * Drives the sprite material's _FadeOut value through one short triangular pulse that starts when
 * the object starts.
 */
using UnityEngine;

public class DiscusLightninDissolveAnimation : MonoBehaviour {

    private static readonly string _FadeOut = "_FadeOut";

    private Material material;
    private float startTime;

    void Awake()
    {
        material = GetComponent<SpriteRenderer>().material;
    }

    void Start()
    {
        startTime = Time.time;
    }

    void Update()
    {
        // The value rises from 0 to 1 and back to 0 over 0.3 s, peaking 0.15 s after Start. At
        // 0.075 s it is 1 - 0.075/0.15 = 0.5, and from 0.3 s on it is clamped to 0.
        material.SetFloat(_FadeOut, Mathf.Max(1f - Mathf.Abs(Time.time - startTime - 0.15f) / 0.15f, 0f));
    }
}
