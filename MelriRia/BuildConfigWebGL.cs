/*
 * Serializable, inspector-editable layout settings for a WebGL page. They cover the canvas size
 * and margins, the loading bar geometry and colours, page background options, and store and
 * Facebook links. The background enums mirror the CSS background-repeat, background-size and
 * background-position keywords. Values in the numeric fields are pixels or percentages as their
 * names state.
 */
using UnityEngine;
using System;
using SimpleJSON;

namespace MelriRia{
[Serializable]
public class BuildConfigWebGL{

	public BackgroundRepeat backgroundRepeat;

	public enum BackgroundRepeat{
		REPEAT,REPEAT_X,REPEAT_Y,NO_REPEAT,INITIAL
	}

	public BackgroundSize backgroundSize;

	public enum BackgroundSize{
		AUTO,COVER,INITIAL,LENGTH,PERCENTAGE,CONTAIN
	}
	public int backgroundSizeValue1;
	public int backgroundSizeValue2;

	public BackgroundPosition backgroundPosition;

	public enum BackgroundPosition{
		PERCENTAGE,LOCATION_PX,INITIAL
	}

	/// <summary>
	/// The defaults give an 840 by 600 pixel canvas with 55 pixels above it and 10 below.
	/// </summary>
	public int canvasHeightPx = 600;
	public int canvasWidthPx = 840;
	public int canvasTopSpacePx = 55;
	public int canvasBottomMarginSpacePx = 10;
	
	/// <summary>
	/// Space(5) only inserts a 5 pixel gap in the Unity inspector and has no effect on the built
	/// page.
	/// </summary>
	[Space(5)]
	public int appLoadingBarWidthPx = 300;
	public int appLoadingBarHeightPx = 20;
	public int appLoadingBarTopSpacePx = 510;
	public int appLoadingBarLeftSpacePx = 270;
	/// <summary>
	/// The Color32 byte values (0 to 255) convert implicitly to Color with components from 0 to 1.
	/// </summary>
	public Color appLoadingBarBackgroundColor = new Color32(112,128,144,255);
	public Color appLoadingBarFillColor = new Color32(32,77,116,255);
	public Color appLoadingBarTextColor = new Color32(248,248,255, 255);
	[Space(5)]
	public Color	backgroundColor = new Color32((byte)255,(byte)255,(byte)255,(byte)255);
	/// <summary>
	/// Both default to 50, the centre on each axis when read as percentages.
	/// </summary>
	public int	backgroundPositionValue1 = 50;
	public int	backgroundPositionValue2 = 50;

	[Space(5)]
	public LifestreetConfiguration lifestreetConfigurations;
	[Space(5)]
	public string storeLinkURLAndroid;
	public string storeLinkURLIos;
	public string storeLinkURLAmazon;
	[Space(5)]
	public string facebookLikeLinkURL;
}



}
