/*
 * Holds one interstitial's image and target URLs, which start empty, plus its placement and target
 * app id.
 */
using System;

public class InterstitialData
{
	
	public InterstitialData ()
	{
		ImageURL = string.Empty;
		AdURL = string.Empty;
	}

	public String ImageURL { get; set; }

	public String AdURL { get; set; }
	
	public String placement { get; set; }

	public String to_app_id { get; set; }
}
