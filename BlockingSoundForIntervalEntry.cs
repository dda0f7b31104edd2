/*
 * Holds a tag, an interval in seconds and a last-played time, which the constructor sets to the
 * current local time.
 */
using UnityEngine;
using JsonFx.Json;
using System;


public class BlockingSoundForIntervalEntry
{
	public string entryTag;
	public float secondsInterval;
	public DateTime lastPlayed;
	
	public BlockingSoundForIntervalEntry(string tag, float interval)
	{
		entryTag = tag;
		secondsInterval = interval;
		lastPlayed = System.DateTime.Now;
	}
}
