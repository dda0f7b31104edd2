// Stand-in for the GoKit tween engine's GoTween (plug-in not shipped): moves the properties of one target from their start to their end values with an ease.
using System;
using System.Collections.Generic;
using GoEasing;

/// <summary>
/// Tweens the properties of its config on one target. Each tween works on its own copies of the
/// config's properties, so one config can serve many tweens. Start values are read when the
/// tween starts moving (after its delay).
/// </summary>
public class GoTween : AbstractGoTween
{
	private GoEaseType _easeType;
	private Func<float, float, float, float, float> _easeFunction;
	private readonly List<AbstractTweenProperty> _properties = new List<AbstractTweenProperty>();

	/// <summary>True when the properties' values are where the target starts (Go.from, setIsFrom).</summary>
	internal bool isFrom;

	/// <summary>The handler setter that callers chain on a tween.</summary>
	public new GoTween setOnCompleteHandler(Action<AbstractGoTween> onComplete)
	{
		base.setOnCompleteHandler(onComplete);
		return this;
	}

	public GoEaseType easeType
	{
		get { return _easeType; }
		set
		{
			_easeType = value;
			_easeFunction = GoEaseFunctions.get(value);
		}
	}

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		this.target = target;
		this.duration = duration;
		if (config == null)
			config = new GoTweenConfig();

		id = config.id;
		delay = config.delay;
		iterations = config.iterations;
		loopType = config.loopType;
		easeType = config.easeType;
		isFrom = config.isFrom;

		_onBegin = config.onBeginHandler;
		_onUpdate = config.onUpdateHandler;
		_onComplete = config.onCompleteHandler;
		if (onComplete != null)
			_onComplete = _onComplete == null ? onComplete : _onComplete + onComplete;

		foreach (AbstractTweenProperty property in config.tweenProperties)
			addTweenProperty(property);
	}

	/// <summary>Takes this tween's own copy of a config property.</summary>
	private void addTweenProperty(AbstractTweenProperty property)
	{
		if (property == null)
			return;
		_properties.Add(property.copyFor(this));
	}

	/// <summary>Drops all properties: the tween keeps its clock and handlers but moves nothing.</summary>
	public void clearTweenProperties()
	{
		_properties.Clear();
	}

	/// <summary>The eased fraction (0 at the start, 1 at the end, beyond for overshooting eases).</summary>
	internal float easedFraction(float position)
	{
		return easedFraction(position, _easeFunction);
	}

	/// <summary>The same with another ease function (a property's own ease).</summary>
	internal float easedFraction(float position, Func<float, float, float, float, float> ease)
	{
		if (duration <= 0f)
			return 1f;
		// Punch starts and ends on 0; every other curve is pinned to 0 and 1 at the ends.
		bool punch = ease == (Func<float, float, float, float, float>)GoEaseFunctions.Punch;
		if (position <= 0f && !punch)
			return 0f;
		if (position >= duration && !punch)
			return 1f;
		return ease(position, 0f, 1f, duration);
	}

	private protected override void onBegin()
	{
		if (targetIsGone())
		{
			destroy();
			return;
		}
		for (int i = 0; i < _properties.Count; i++)
			_properties[i].prepareForUse();
	}

	private protected override void applyPosition(float position)
	{
		if (targetIsGone())
		{
			destroy();
			return;
		}
		for (int i = 0; i < _properties.Count; i++)
			_properties[i].tick(position);
	}

	internal override void destroyTweensWithTarget(object target)
	{
		if (ReferenceEquals(this.target, target))
			destroy();
	}

	/// <summary>True once a Unity object target has been destroyed.</summary>
	private bool targetIsGone()
	{
		UnityEngine.Object unityObject = target as UnityEngine.Object;
		return !ReferenceEquals(unityObject, null) && unityObject == null;
	}
}
