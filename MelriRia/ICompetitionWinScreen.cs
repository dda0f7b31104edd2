/*
 * Competition win screen created from title, info and win-amount strings. It exposes close,
 * collect and collect-with-share callbacks and the position of its collect button.
 */
using UnityEngine;

namespace MelriRia
{
	public interface ICompetitionWinScreen
	{
		void Create(string title, string info, string win_amount);
		System.Action OnClose { get; set; }
		System.Action OnCollect { get; set; }
		System.Action OnCollectShare { get; set; }
		Vector3 CollectButtonPosition { get; }
	}
}
