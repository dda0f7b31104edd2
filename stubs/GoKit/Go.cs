// Stand-in for the GoKit tween engine's Go manager (plug-in not shipped): a hidden MonoBehaviour singleton that advances every live tween each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the live tweens. It is created on first use on a hidden "GoKit" GameObject that survives
/// scene loads, and its Update moves every running tween on by the frame's scaled delta time.
/// </summary>
public class Go : MonoBehaviour
{
	private static Go _instance;
	private readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

	private static Go instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject host = new GameObject("GoKit");
				host.hideFlags = HideFlags.HideInHierarchy;
				DontDestroyOnLoad(host);
				_instance = host.AddComponent<Go>();
			}
			return _instance;
		}
	}

	private void Update()
	{
		if (_tweens.Count == 0)
			return;

		float deltaTime = Time.deltaTime;
		// Handlers may add, kill or complete tweens while this runs, so it walks a copy. The last
		// added runs first, so where two tweens set one value the earlier one decides (a reel's
		// zero-offset timer tween does not hold back the landing started before it).
		AbstractGoTween[] running = _tweens.ToArray();
		for (int i = running.Length - 1; i >= 0; i--)
		{
			AbstractGoTween tween = running[i];
			if (!tween.isInGo)
				continue;
			if (tween.update(deltaTime))
				removeFromList(tween);
		}
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	private void removeFromList(AbstractGoTween tween)
	{
		tween.isInGo = false;
		_tweens.Remove(tween);
	}

	/// <summary>Takes a tween out of Go's list (a chain or flow then drives it, or it ended).</summary>
	internal static void detach(AbstractGoTween tween)
	{
		if (!tween.isInGo || _instance == null)
			return;
		_instance.removeFromList(tween);
	}

	/// <summary>Starts a tween on target with the config's properties and returns it.</summary>
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	/// <summary>
	/// Like to, but the config's values are where the target starts and its current values are
	/// where it ends.
	/// </summary>
	public static GoTween from(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		tween.isFrom = true;
		addTween(tween);
		return tween;
	}

	/// <summary>
	/// Lets Go drive the tween from the next frame on and starts it unless it was paused. Adding a
	/// tween that is already live does nothing.
	/// </summary>
	public static void addTween(AbstractGoTween tween)
	{
		if (tween == null || tween.state == GoTweenState.Destroyed)
			return;
		if (!tween.isInGo)
		{
			Go go = instance;
			tween.isInGo = true;
			go._tweens.Add(tween);
		}
		tween.startIfNotPaused();
	}

	/// <summary>Destroys every live tween (also inside chains and flows) whose target is target.</summary>
	public static void killAllTweensWithTarget(object target)
	{
		if (_instance == null || target == null)
			return;
		AbstractGoTween[] live = _instance._tweens.ToArray();
		for (int i = 0; i < live.Length; i++)
			live[i].destroyTweensWithTarget(target);
	}
}
