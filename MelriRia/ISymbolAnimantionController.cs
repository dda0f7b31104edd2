namespace MelriRia
{
	/// <summary>
	/// Plays an animation on a symbol; onComplete is called when it ends.
	/// </summary>
	public interface ISymbolAnimantionController
	{
		void PlayAnimation();
		System.Action onComplete { get; set; }
	}
}
