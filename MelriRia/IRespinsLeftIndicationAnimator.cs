/*
 * Animates the respins-left indication from result data, calling back when complete.
 */
namespace MelriRia
{
	public interface IRespinsLeftIndicationAnimator
	{
		void RunRespinIndicationAnimation(RespinsLeftResultData resultData, System.Action onComplete);
	}
}
