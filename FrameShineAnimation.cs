/*
 * Loops a shine across a material texture layer by tweening its offset from (0,0) to (-1,-1). Each
 * tween runs linearly over 3 seconds after a 5 second delay. When a tween completes, it snaps the
 * offset back and schedules the next one. OnDestroy removes the pending tweens.
 */
using UnityEngine;

public class FrameShineAnimation : MonoBehaviour {
    private Renderer m_Renderer;
    private const string FxLayer = "_FXLayer1";

    private Vector2 textureOffset;
    private Vector2 target = new Vector2(-1, -1);
    private Vector2 startPos = new Vector2(0, 0);
    private float DELAY = 5;

    void Start()
    {
        m_Renderer = GetComponent<Renderer>();
        VectorProp = startPos;
        animateShine();
    }

    /// <summary>
    /// The tween finds this property by its name string "VectorProp", so renaming it breaks the
    /// animation. The setter pushes each value straight to the material.
    /// </summary>
    public Vector2 VectorProp
    {
        get { return textureOffset; }
        set
        {
            textureOffset = value;
            m_Renderer.material.SetTextureOffset(FxLayer, VectorProp);
        }
    }

    void FixedUpdate()
    {

    }

    void animateShine()
    {
        GoTweenConfig shineConfig = new GoTweenConfig();
        shineConfig.delay = DELAY;
        shineConfig.setEaseType(GoEaseType.Linear);
        Vector2TweenProperty offsetProp = new Vector2TweenProperty("VectorProp", target);
        shineConfig.addTweenProperty(offsetProp);

        // The completion callback resets the offset and calls animateShine again. Each cycle
        // therefore builds a fresh tween rather than looping one.
        GoTween shineTween = new GoTween(this, 3f, shineConfig, (AbstractGoTween tween) =>
        {
            VectorProp = startPos;
            animateShine();
        });

        Go.addTween(shineTween);
    }

    void OnDestroy()
    {
        // Removes the tween that is still pending so its callback cannot touch this object after
        // it is gone.
        Go.killAllTweensWithTarget(this);
    }
}
