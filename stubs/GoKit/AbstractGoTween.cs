// Stand-in for the GoKit tween engine's AbstractGoTween (plug-in not shipped): the timing, loops, state and handlers shared by tweens, chains and flows.
using System;
using System.Collections;

/// <summary>
/// A timeline of one pass of 'duration' seconds that runs after 'delay', 'iterations' times
/// (-1: for ever) in the way 'loopType' says. Go drives a top-level tween each frame; a chain or
/// flow drives the tweens it holds by placing them on its own timeline.
/// </summary>
public abstract class AbstractGoTween
{
	public int id;

	/// <summary>The tween's target; a chain or flow has none.</summary>
	public object target { get; private protected set; }

	public GoTweenState state { get; private protected set; }

	/// <summary>Length of one pass, without delay or repeats.</summary>
	public float duration { get; private protected set; }

	/// <summary>Whether Go removes the tween once it has completed.</summary>
	public bool autoRemoveOnComplete = true;

	private protected float delay;
	private protected int iterations = 1;
	private protected GoLoopType loopType = GoLoopType.RestartFromBeginning;

	private protected Action<AbstractGoTween> _onInit;
	private protected Action<AbstractGoTween> _onBegin;
	private protected Action<AbstractGoTween> _onUpdate;
	private protected Action<AbstractGoTween> _onComplete;

	/// <summary>True while the tween sits in Go's list.</summary>
	internal bool isInGo;
	/// <summary>The chain or flow this tween was put in, if any.</summary>
	internal AbstractGoTweenCollection parent;

	/// <summary>Seconds run since the delay ended, between 0 and the total duration.</summary>
	private protected float totalElapsedTime;
	private float _delayElapsed;
	private bool _didInit;
	private bool _didBegin;
	private bool _pausedByCaller;
	private bool _completedInParent;

	private protected AbstractGoTween()
	{
		// A tween waits until it is added to Go or played.
		state = GoTweenState.Paused;
	}

	private float iterationDuration
	{
		get { return loopType == GoLoopType.BounceOnce ? duration * 2f : duration; }
	}

	/// <summary>Run time of all passes after the delay; infinite when the tween repeats for ever.</summary>
	internal float totalDuration
	{
		get { return iterations < 0 ? float.PositiveInfinity : iterations * iterationDuration; }
	}

	/// <summary>Delay plus all passes: the room the tween takes in a chain or flow.</summary>
	internal float totalDurationWithDelay
	{
		get { return delay + totalDuration; }
	}

	public void setOnInitHandler(Action<AbstractGoTween> onInit)
	{
		_onInit = onInit;
	}

	public void setOnBeginHandler(Action<AbstractGoTween> onBegin)
	{
		_onBegin = onBegin;
	}

	public void setOnUpdateHandler(Action<AbstractGoTween> onUpdate)
	{
		_onUpdate = onUpdate;
	}

	public void setOnCompleteHandler(Action<AbstractGoTween> onComplete)
	{
		_onComplete = onComplete;
	}

	/// <summary>Runs the tween; a top-level tween is handed to Go if it is not there yet.</summary>
	public void play()
	{
		if (state == GoTweenState.Destroyed || state == GoTweenState.Complete)
			return;
		_pausedByCaller = false;
		state = GoTweenState.Running;
		if (parent == null && !isInGo)
			Go.addTween(this);
	}

	/// <summary>Stops the clock; play goes on from the same point.</summary>
	public void pause()
	{
		if (state == GoTweenState.Destroyed || state == GoTweenState.Complete)
			return;
		_pausedByCaller = true;
		state = GoTweenState.Paused;
	}

	/// <summary>
	/// Jumps to the end (the end of the current pass for an endless tween), fires the complete
	/// handler and marks the tween complete. A destroyed tween, which Go no longer runs, is
	/// completed the same way (a stopped reel completes its destroyed spin to start its landing).
	/// </summary>
	public void complete()
	{
		if (state == GoTweenState.Complete)
			return;
		state = GoTweenState.Paused;
		float end = totalDuration;
		if (float.IsInfinity(end))
		{
			float pass = iterationDuration;
			end = pass > 0f ? ((float)Math.Floor(totalElapsedTime / pass) + 1f) * pass : 0f;
		}
		if (!_didInit)
		{
			_didInit = true;
			fire(_onInit);
		}
		_delayElapsed = delay;
		goToTime(end);
		if (state == GoTweenState.Destroyed)
			return;
		finish();
	}

	/// <summary>Kills the tween where it is: no more updates, and no complete handler unless completed.</summary>
	public void destroy()
	{
		state = GoTweenState.Destroyed;
		Go.detach(this);
	}

	/// <summary>Puts the tween at time seconds after its delay and runs it from there.</summary>
	public void goToAndPlay(float time, bool skipDelay)
	{
		if (state == GoTweenState.Destroyed)
			return;
		_pausedByCaller = false;
		_completedInParent = false;
		if (!_didInit)
		{
			_didInit = true;
			fire(_onInit);
		}
		if (skipDelay)
		{
			_delayElapsed = delay;
			goToTime(time);
		}
		else
		{
			_delayElapsed = 0f;
			if (_didBegin)
				goToTime(0f);
		}
		if (state == GoTweenState.Destroyed)
			return;
		state = GoTweenState.Running;
		if (parent == null && !isInGo)
			Go.addTween(this);
	}

	/// <summary>For coroutines: yields every frame until the tween has completed or was destroyed.</summary>
	public IEnumerator waitForCompletion()
	{
		while (state != GoTweenState.Complete && state != GoTweenState.Destroyed)
			yield return null;
	}

	/// <summary>Called when Go takes the tween: it starts unless a caller paused it.</summary>
	internal void startIfNotPaused()
	{
		if (state == GoTweenState.Paused && !_pausedByCaller)
			state = GoTweenState.Running;
	}

	/// <summary>
	/// One frame for a top-level tween. Returns true when Go should drop it.
	/// </summary>
	internal bool update(float deltaTime)
	{
		if (state == GoTweenState.Destroyed)
			return true;
		if (state == GoTweenState.Complete)
			return autoRemoveOnComplete;
		if (state != GoTweenState.Running)
			return false;

		if (!_didInit)
		{
			_didInit = true;
			fire(_onInit);
			if (state != GoTweenState.Running)
				return state == GoTweenState.Destroyed;
		}

		float step = deltaTime;
		if (_delayElapsed < delay)
		{
			_delayElapsed += step;
			if (_delayElapsed < delay)
				return false;
			step = _delayElapsed - delay;
			_delayElapsed = delay;
		}

		goToTime(totalElapsedTime + step);
		if (state == GoTweenState.Destroyed)
			return true;
		if (state == GoTweenState.Running && totalElapsedTime >= totalDuration)
		{
			finish();
			return state == GoTweenState.Destroyed || (state == GoTweenState.Complete && autoRemoveOnComplete);
		}
		return false;
	}

	private void finish()
	{
		state = GoTweenState.Complete;
		fire(_onComplete);
	}

	/// <summary>
	/// Places a tween held by a chain or flow at local seconds from its slot's start (its own delay
	/// included). Before the slot a tween that already ran is put back on its start; after the
	/// slot it completes once.
	/// </summary>
	internal void setTimeInParent(float local)
	{
		if (state == GoTweenState.Destroyed)
			return;

		if (local < delay)
		{
			if (_didBegin && (totalElapsedTime > 0f || _completedInParent))
				goToTime(0f);
			_completedInParent = false;
			if (state != GoTweenState.Destroyed)
				state = GoTweenState.Paused;
			return;
		}

		float end = totalDurationWithDelay;
		if (_completedInParent && local >= end)
			return;

		if (!_didInit)
		{
			_didInit = true;
			fire(_onInit);
		}
		state = GoTweenState.Running;
		_delayElapsed = delay;
		goToTime(local - delay);
		if (state == GoTweenState.Destroyed)
			return;
		if (local >= end)
		{
			_completedInParent = true;
			finish();
		}
	}

	/// <summary>
	/// Sets the clock to time seconds after the delay (clamped), works out the pass and the
	/// position in it from the loop type, applies that position and fires begin and update.
	/// </summary>
	private protected void goToTime(float time)
	{
		float total = totalDuration;
		if (time < 0f)
			time = 0f;
		if (time > total)
			time = total;

		if (!_didBegin)
		{
			_didBegin = true;
			onBegin();
			fire(_onBegin);
			if (state == GoTweenState.Destroyed)
				return;
		}

		totalElapsedTime = time;
		float pass = iterationDuration;
		float position;
		if (pass <= 0f)
		{
			position = loopType == GoLoopType.BounceOnce ? 0f : duration;
		}
		else
		{
			int iteration;
			float inPass;
			if (time >= total)
			{
				iteration = iterations - 1;
				inPass = pass;
			}
			else
			{
				iteration = (int)Math.Floor(time / pass);
				inPass = time - iteration * pass;
			}
			position = inPass;
			if (loopType == GoLoopType.PingPong && iteration % 2 == 1)
				position = duration - inPass;
			else if (loopType == GoLoopType.BounceOnce && inPass > duration)
				position = 2f * duration - inPass;
		}

		applyPosition(position);
		if (state == GoTweenState.Destroyed)
			return;
		fire(_onUpdate);
	}

	/// <summary>Called once, when the tween first starts moving (after its delay).</summary>
	private protected abstract void onBegin();

	/// <summary>Shows the tween at position seconds into one pass.</summary>
	private protected abstract void applyPosition(float position);

	/// <summary>Destroys this tween, or the tweens inside it, that have the given target.</summary>
	internal abstract void destroyTweensWithTarget(object target);

	private protected void fire(Action<AbstractGoTween> handler)
	{
		if (handler != null)
			handler(this);
	}
}
