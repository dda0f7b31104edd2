using System;

/// <summary>
/// One in-house sliding ad (the icon slider): its image, where a press leads and how long it stays
/// on screen. The URLs default to empty.
/// </summary>
public class AdData
{
	public AdData()
	{
		ImageURL = string.Empty;
		AdURL = string.Empty;
	}

	public String ImageURL { get; set; }

	public String AdURL { get; set; }

	public int Duration_Sec { get; set; }
}
