// Stand-in for the Unity Ads SDK (namespace UnityEngine.Advertisements: Advertisement, ShowOptions, ShowResult, PlacementState), not rebuilt: no placement is ever ready, and a show call answers Failed through the caller's result callback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public enum PlacementState
	{
		Ready,
		NotAvailable,
		Disabled,
		Waiting,
		NoFill,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>The default placement never has an ad.</summary>
		public static PlacementState GetPlacementState()
		{
			return PlacementState.NoFill;
		}

		/// <summary>Nothing is shown; the result callback gets Failed before this returns.</summary>
		public static void Show(ShowOptions showOptions)
		{
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(ShowResult.Failed);
			}
		}
	}
}
