/*
 * Challenge gate created from untyped data and tied to a challenge index. It can be made active at
 * once, or through an animation with a completion callback, and it reports user clicks through an
 * int callback.
 */
namespace MelriRia
{
	public interface IChallengeGate
	{
		void Create(object data);
		void SetGateActiveImmediate(bool active);
		void SetGateActiveAnimation(bool active, System.Action onComplete);
		void SetOnGateUserClick(System.Action<int> action);
		int GetChallengeIndex();
		bool IsGateActive();
	}
}
