/*
 * Plays a one-shot tall wild reveal from a single tween flow started in Start. The mask and
 * particle trail rise 550 units over half a second, the particles are destroyed on arrival, and
 * the sprite fades out from 1.5 to 2 seconds.
 */
using UnityEngine;

public class PhoenixSynergyTallWildAnimation : MonoBehaviour {

    [SerializeField] private tk2dUIMask m_Mask;
    [SerializeField] private tk2dSprite m_Sprite;
    [SerializeField] private MelriRia.OneTimeParticleTrail m_Particles;

    private AbstractGoTween m_Tweens;

	// Use this for initialization
	void  Start () {
        var flow = new GoTweenFlow();
        // The mask starts 220 wide with zero height.
        m_Mask.size = new Vector2(220, 0);
        // The true flag makes the move relative to the current local position.
        flow.insert(0, Go.to(m_Mask.transform, 0.5f, new GoTweenConfig().
            localPosition(new Vector3(0, 550, 0), true)));
        flow.insert(0, Go.to(m_Particles.transform, 0.5f, new GoTweenConfig().
            localPosition(new Vector3(0, 550, 0), true).
            onComplete(delegate(AbstractGoTween _t) {
                m_Particles.DestroyParticles();
            })));
        flow.insert(1.5f, Go.to(m_Sprite, 0.5f, new GoTweenConfig().
            colorProp("color", new Color(1, 1, 1, 0), false)));
        m_Tweens = flow;
        flow.play();
	}

    void OnDestroy() {
        // Destroying the stored flow stops its tweens if the object goes away mid-animation.
        if (m_Tweens != null) {
            m_Tweens.destroy();
        }
    }
}
