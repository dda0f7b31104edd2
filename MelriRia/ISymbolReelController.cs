using System.Collections;

namespace MelriRia
{
	/// <summary>
	/// A small number reel inside a symbol that spins to a result; onComplete is called when it stops.
	/// </summary>
	public interface ISymbolReelController
	{
		IEnumerator DisplayNumberAnimation(int result, bool specialEffect);
		System.Action onComplete { set; }
	}
}
