/*
 * On entering an Animator state, plays the named Spine animation on track 0 of the
 * SkeletonAnimation, looping if set, and spawns particlePrefab when assigned.
 */
using MelriRia;
using Spine.Unity;
using UnityEngine;

public class SpineAnimatonState : StateMachineBehaviour
{
    public string name;
    public bool loop;
    public ParticleSystem particlePrefab;
 
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<SkeletonAnimation>().state.SetAnimation(0,name,loop);
        if (particlePrefab != null)
        {
            ParticleSystem particleSystem = Instantiate(particlePrefab);
        }
    }
}
