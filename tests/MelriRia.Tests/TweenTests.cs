using UnityEngine;
using Xunit;

namespace MelriRia.Tests
{
    /// <summary>The project's GoKit animations, run through the frame loop.</summary>
    public class TweenTests : EngineTest
    {
        /// <summary>RotateAnimation turns to maxRotation first; its completion handler then starts the endless min/max swing.</summary>
        [Fact]
        public void RotateAnimationTurnsToItsMaxThenSwingsBetweenMinAndMax()
        {
            var swing = new GameObject("lamp").AddComponent<RotateAnimation>();
            swing.minRotation = 10f;
            swing.maxRotation = 30f;
            swing.duration = 1f; // first move: 0.5 * 1 * (30 - 0) / (30 - 10) = 0.75 s

            EngineLoop.Run(40);
            float z = swing.transform.localEulerAngles.z;
            Assert.InRange(z, 5f, 29f);

            float min = 360f, max = 0f;
            for (int i = 0; i < 180; i++)
            {
                EngineLoop.Step();
                z = swing.transform.localEulerAngles.z;
                if (i >= 60) { min = Mathf.Min(min, z); max = Mathf.Max(max, z); }
            }
            Assert.InRange(min, 9.9f, 10.6f);
            Assert.InRange(max, 29.4f, 30.1f);
        }

        /// <summary>DelayButtonPop grows its target to 1.1 after the delay and settles it at 1; destroyed before that, it kills the pop.</summary>
        [Fact]
        public void DelayButtonPopPopsAfterItsDelayUnlessDestroyedFirst()
        {
            var kept = Popper("kept");
            var gone = Popper("gone");

            EngineLoop.Run(20);
            Assert.Equal(1f, kept.target.transform.localScale.x);
            Object.Destroy(gone.gameObject);

            float peak = 0f, gonePeak = 0f;
            for (int i = 0; i < 60; i++)
            {
                EngineLoop.Step();
                peak = Mathf.Max(peak, kept.target.transform.localScale.x);
                gonePeak = Mathf.Max(gonePeak, gone.target.transform.localScale.x);
            }
            Assert.InRange(peak, 1.09f, 1.1001f);
            Assert.Equal(1f, kept.target.transform.localScale.x, 3);
            Assert.Equal(1f, gonePeak);
        }

        static DelayButtonPop Popper(string name)
        {
            var pop = new GameObject(name).AddComponent<DelayButtonPop>();
            pop.target = new GameObject(name + " button");
            pop.delayBeforePop = 0.5f;
            return pop;
        }
    }
}
