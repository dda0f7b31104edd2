// Stand-in for the Spine runtime's animation queue Spine.AnimationState, TrackEntry, Animation, AnimationStateData and
// SkeletonData (plug-in not shipped): each track keeps the animation set on it and the ones queued after it, and
// advances a clock; a queued animation starts when its delay is reached (a delay of 0 or less counts from the end of
// the one before). An animation name missing from the skeleton data (the skeleton assets are not loaded here) is
// taken as an animation of no length.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		public Animation(string name, float duration)
		{
			Name = name;
			Duration = duration;
		}

		public string Name { get; private set; }

		// Seconds.
		public float Duration { get; set; }
	}

	public class SkeletonData
	{
		public readonly List<Animation> Animations = new List<Animation>();

		public Animation FindAnimation(string animationName)
		{
			return Animations.Find(a => a.Name == animationName);
		}
	}

	public class AnimationStateData
	{
		public AnimationStateData(SkeletonData skeletonData)
		{
			SkeletonData = skeletonData;
		}

		public SkeletonData SkeletonData { get; private set; }
	}

	public class TrackEntry
	{
		public int TrackIndex { get; internal set; }
		public Animation Animation { get; internal set; }
		public bool Loop { get; set; }
		// Seconds after the start of the entry before it that this one begins.
		public float Delay { get; set; }
		// Seconds this entry has played.
		public float TrackTime { get; set; }

		// A non-looping entry is complete once it has played its whole animation.
		public bool IsComplete { get { return !Loop && TrackTime >= Animation.Duration; } }
	}

	public class AnimationState
	{
		readonly AnimationStateData data;
		readonly List<TrackEntry> current = new List<TrackEntry>();
		readonly List<Queue<TrackEntry>> queued = new List<Queue<TrackEntry>>();

		public AnimationState(AnimationStateData data)
		{
			this.data = data;
		}

		public AnimationStateData Data { get { return data; } }

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < current.Count ? current[trackIndex] : null;
		}

		// Replaces what plays on the track and drops what was queued after it.
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			EnsureTrack(trackIndex);
			queued[trackIndex].Clear();
			TrackEntry entry = NewEntry(trackIndex, animationName, loop, 0);
			current[trackIndex] = entry;
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			EnsureTrack(trackIndex);
			TrackEntry last = current[trackIndex];
			foreach (TrackEntry e in queued[trackIndex]) last = e;
			if (last == null)
			{
				TrackEntry first = NewEntry(trackIndex, animationName, loop, Math.Max(0, delay));
				current[trackIndex] = first;
				return first;
			}
			if (delay <= 0) delay += last.Animation.Duration;
			TrackEntry entry = NewEntry(trackIndex, animationName, loop, delay);
			queued[trackIndex].Enqueue(entry);
			return entry;
		}

		public void Update(float delta)
		{
			for (int i = 0; i < current.Count; i++)
			{
				TrackEntry entry = current[i];
				if (entry == null) continue;
				entry.TrackTime += delta;
				while (queued[i].Count > 0 && entry.TrackTime >= queued[i].Peek().Delay)
				{
					TrackEntry next = queued[i].Dequeue();
					next.TrackTime = entry.TrackTime - next.Delay;
					current[i] = entry = next;
				}
			}
		}

		TrackEntry NewEntry(int trackIndex, string animationName, bool loop, float delay)
		{
			Animation animation = data.SkeletonData.FindAnimation(animationName);
			if (animation == null)
			{
				animation = new Animation(animationName, 0);
				data.SkeletonData.Animations.Add(animation);
			}
			TrackEntry entry = new TrackEntry();
			entry.TrackIndex = trackIndex;
			entry.Animation = animation;
			entry.Loop = loop;
			entry.Delay = delay;
			return entry;
		}

		void EnsureTrack(int trackIndex)
		{
			while (current.Count <= trackIndex)
			{
				current.Add(null);
				queued.Add(new Queue<TrackEntry>());
			}
		}
	}
}
