/*
 * Carries the index of the rainbow that was clicked to selection handlers.
 */
using System;

public class RainbowSelectedEventArgs : EventArgs
{
	public int RainbowIndex {get; set;}
}
