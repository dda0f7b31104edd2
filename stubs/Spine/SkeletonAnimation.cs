// Stand-in for the Spine Unity runtime's Spine.Unity.SkeletonAnimation (plug-in not shipped): the component holds the
// skeleton's animation state and advances it every frame; AnimationName and loop set the animation of track 0.
// No skeleton is posed or drawn.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public bool loop;

		public Spine.AnimationState state = new Spine.AnimationState(new AnimationStateData(new SkeletonData()));

		public string AnimationName
		{
			get
			{
				TrackEntry entry = state.GetCurrent(0);
				return entry == null ? null : entry.Animation.Name;
			}
			set
			{
				if (string.IsNullOrEmpty(value)) return;
				TrackEntry entry = state.GetCurrent(0);
				if (entry != null && entry.Animation.Name == value) return;
				state.SetAnimation(0, value, loop);
			}
		}

		void Update()
		{
			state.Update(Time.deltaTime);
		}
	}
}
