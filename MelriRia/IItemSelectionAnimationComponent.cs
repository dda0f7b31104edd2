/*
 * Item-selection bonus animations for init, game start, each picked item with its bonus result,
 * and game over; all except init take a completion callback.
 */
namespace MelriRia
{
	public interface IItemSelectionAnimationComponent
	{
		void init();
		void PlayGameStartAnimation(System.Action onComplete);
		void animateAction(BonusResultEntry result, ItemSelectionBonusItem item, System.Action onComplete);
		void playGameOverAnimation(System.Action onComplete);
	}
}
