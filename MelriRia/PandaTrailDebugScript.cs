using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Debug buttons on the trail map that complete the next one, five or ten challenges.
	/// </summary>
	public class PandaTrailDebugScript : MonoBehaviour
	{
		public tk2dUIItem completeCurrentButton;
		public tk2dUIItem completeFiveButton;
		public tk2dUIItem completeTenButton;

		public event Action onCompleteCurrentClicked;
		public event Action onCompleteFiveClicked;
		public event Action onCompleteTenClicked;

		private void Awake()
		{
			completeCurrentButton.OnClick += () => { if (onCompleteCurrentClicked != null) onCompleteCurrentClicked(); };
			completeFiveButton.OnClick += () => { if (onCompleteFiveClicked != null) onCompleteFiveClicked(); };
			completeTenButton.OnClick += () => { if (onCompleteTenClicked != null) onCompleteTenClicked(); };
		}
	}
}
