// Stand-in for the GoKit tween engine's tween collections (plug-in not shipped): chains that run tweens one after another and flows that run them at set times.
using System;
using System.Collections.Generic;

/// <summary>Settings for a GoTweenChain or GoTweenFlow.</summary>
public class GoTweenCollectionConfig
{
	/// <summary>Number of passes over all items; -1 repeats for ever.</summary>
	public int iterations = 1;
	public GoLoopType loopType = GoLoopType.RestartFromBeginning;

	public GoTweenCollectionConfig setIterations(int iterations)
	{
		this.iterations = iterations;
		return this;
	}
}

/// <summary>
/// A timeline of tweens, each in a slot that starts at a set time. The collection moves its own
/// clock and puts every tween it holds at the matching time, so the tweens' start values, begin
/// and complete handlers follow in timeline order. A tween put in a collection is no longer run
/// by Go on its own.
/// </summary>
public abstract class AbstractGoTweenCollection : AbstractGoTween
{
	private struct Item
	{
		public float startTime;
		public AbstractGoTween tween;
	}

	private readonly List<Item> _items = new List<Item>();
	private float _lastPosition = float.NegativeInfinity;

	private protected AbstractGoTweenCollection(GoTweenCollectionConfig config)
	{
		if (config == null)
			config = new GoTweenCollectionConfig();
		iterations = config.iterations;
		loopType = config.loopType;
	}

	/// <summary>Puts a tween (or, with none, just empty time) in a slot from startTime on.</summary>
	private protected void addItem(float startTime, AbstractGoTween tween, float length)
	{
		if (tween != null)
		{
			Go.detach(tween);
			tween.parent = this;
		}
		Item item = new Item { startTime = startTime, tween = tween };
		// Kept in start order; items with the same start keep the order they were added in.
		int index = _items.Count;
		while (index > 0 && _items[index - 1].startTime > startTime)
			index--;
		_items.Insert(index, item);

		float end = startTime + length;
		if (end > duration || float.IsInfinity(end))
			duration = end;
	}

	private protected override void onBegin()
	{
	}

	private protected override void applyPosition(float position)
	{
		// Forward, the items are placed in start order; backward (a restart or ping-pong), in
		// reverse order, so that where two items tween the same value the earlier one decides.
		bool forward = position >= _lastPosition;
		_lastPosition = position;
		if (forward)
		{
			for (int i = 0; i < _items.Count; i++)
				place(_items[i], position);
		}
		else
		{
			for (int i = _items.Count - 1; i >= 0; i--)
				place(_items[i], position);
		}
	}

	private void place(Item item, float position)
	{
		// At the collection's end every tween is at its own end, whatever the float sums of the
		// slot times come to (0.325 + 0.1 can fall short of 0.425).
		if (item.tween != null)
			item.tween.setTimeInParent(position >= duration ? float.MaxValue : position - item.startTime);
	}

	internal override void destroyTweensWithTarget(object target)
	{
		for (int i = 0; i < _items.Count; i++)
		{
			if (_items[i].tween != null)
				_items[i].tween.destroyTweensWithTarget(target);
		}
	}
}

/// <summary>Runs its tweens one after another, each starting when the one before it ends.</summary>
public class GoTweenChain : AbstractGoTweenCollection
{
	public GoTweenChain() : this(new GoTweenCollectionConfig())
	{
	}

	public GoTweenChain(GoTweenCollectionConfig config) : base(config)
	{
	}

	/// <summary>Adds a tween after everything already in the chain.</summary>
	public GoTweenChain append(AbstractGoTween tween)
	{
		addItem(duration, tween, tween.totalDurationWithDelay);
		return this;
	}

	/// <summary>Adds a pause of delay seconds after everything already in the chain.</summary>
	public GoTweenChain appendDelay(float delay)
	{
		addItem(duration, null, delay);
		return this;
	}
}

/// <summary>Runs its tweens side by side, each starting at the time it was inserted at.</summary>
public class GoTweenFlow : AbstractGoTweenCollection
{
	public GoTweenFlow() : this(new GoTweenCollectionConfig())
	{
	}

	public GoTweenFlow(GoTweenCollectionConfig config) : base(config)
	{
	}

	/// <summary>Adds a tween that starts startTime seconds into the flow.</summary>
	public GoTweenFlow insert(float startTime, AbstractGoTween tween)
	{
		addItem(startTime, tween, tween.totalDurationWithDelay);
		return this;
	}
}
