/*
 * Static helpers for sticky-wild effects on a symbol object. Each tween helper first kills every
 * tween on the object's transform, so a new effect replaces the one running. StopEffects performs
 * only that kill.
 */
using UnityEngine;

public class SymbolAnimator : MonoBehaviour
{
    /// <summary>
    /// The magnitude in Vector3 applied to the shake animation of the symbol.
    /// </summary>
    private const float SHAKE_MAGNITUDE_POS = 2.0f;

    /// <summary>
    /// The degree of the spinning animation of the symbol
    /// </summary>
    private const float ROTATION_ANGLE = 360f;

    /// <summary>
    /// The duration of an animation of symbol (in seconds).
    /// </summary>
    private const float ANIMATION_DURATION = 0.5f;


    public static void StickyWildEffect(GameObject sym)
    {
        Go.killAllTweensWithTarget(sym.transform);
        GoTweenConfig eulerConfig = new GoTweenConfig();
        // Turns the transform 360 degrees about the y axis over 0.5 s with punch easing; the
        // completion handler does nothing.
        eulerConfig.setEaseType(GoEaseType.Punch);
        EulerAnglesTweenProperty eulerProp = new EulerAnglesTweenProperty(new Vector3(0, ROTATION_ANGLE, 0), false, false);
        eulerConfig.addTweenProperty(eulerProp);
        GoTween eulerTween = new GoTween(sym.transform, ANIMATION_DURATION, eulerConfig, (AbstractGoTween tween) => { return; });
        Go.addTween(eulerTween);
    }

    public static void StickyWildSpinEffect(GameObject sym)
    {
        Go.killAllTweensWithTarget(sym.transform);
        GoTweenConfig shakeConfig = new GoTweenConfig();
        shakeConfig.setEaseType(GoEaseType.Punch);
        // Shakes the position with magnitude 2 on x and y and 0 on z, over the same 0.5 s.
        ShakeTweenProperty shakeProp = new ShakeTweenProperty(new Vector3(SHAKE_MAGNITUDE_POS, SHAKE_MAGNITUDE_POS, 0f), GoShakeType.Position, 1,
        false);
        shakeConfig.addTweenProperty(shakeProp);
        GoTween shakeTween = new GoTween(sym.transform, ANIMATION_DURATION, shakeConfig, (AbstractGoTween tween) => { return; });
        Go.addTween(shakeTween);
    }


    public static GameObject AddStickyWildLightEffect(GameObject sym, string resourceRequestTag)
    {
        // Clones the StickyWildEffect prefab under the symbol at the symbol's world position and
        // returns the clone. It is not a tween, so StopEffects leaves it, and removing it is up to
        // the caller.
        GameObject emmitersPrefab = ResourceManager.sharedManager.LoadPrefab("StickyWildEffect", resourceRequestTag);
        GameObject emitersInstance = Instantiate(emmitersPrefab);
        emitersInstance.transform.parent = sym.transform;
        emitersInstance.transform.position = sym.transform.position;
        return emitersInstance;
    }


    public static void StopEffects (GameObject sym)
    {
        Go.killAllTweensWithTarget(sym.transform);
    }


}
