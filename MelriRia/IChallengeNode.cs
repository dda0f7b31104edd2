/*
 * Challenge node on a map, created with a title and an int progress. It can be made active at once
 * or through an animation with a completion callback, and it reports user clicks back with itself
 * as the argument. It also exposes its title, the challenge IDs it holds, the active ID and the
 * IDs it requires.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IChallengeNode
	{
		void Create(string challenge_title, int progress);
		void SetChallengeActiveImmediate(bool active);
		void SetChallengeActiveAnimation(bool active, System.Action onComplete);
		/// <summary>
		/// Both this method and the write-only OnClick property take an Action that receives a
		/// node.
		/// </summary>
		void SetOnChallengeUserClick(System.Action<IChallengeNode> action);
		System.Action<IChallengeNode> OnClick { set; }
		GameObject gameObject { get; }
		string[] GetChallengeIds();
		string GetActiveChallengeId();
		string[] GetRequiredChallengeIds();
		bool IsChallengeActive();
		string GetNodeTitle();
	}
}
