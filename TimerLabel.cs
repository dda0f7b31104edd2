/*
 * begin resets a Stopwatch and shows the prefix. stop shows the prefix, the elapsed milliseconds
 * and the suffix. The Stopwatch is created in Start, so begin must not be called earlier.
 */
using System.Diagnostics;
using UnityEngine;

public class TimerLabel : MonoBehaviour
{
	public string prefix;
	public string suffix;
	public tk2dTextMesh textMesh;
	private Stopwatch timer;

	private void Start()
	{
		this.timer = new Stopwatch();
	}

	private void Update()
	{
	}

	public void begin()
	{
		this.timer.Reset();
		this.textMesh.text = this.prefix;
		this.timer.Start();
	}

	public void stop()
	{
		this.timer.Stop();
		this.textMesh.text = this.prefix + this.timer.ElapsedMilliseconds + this.suffix;
	}
}
