using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The on-screen card of the solitaire mini-game, which a pile places (ICardPile.SetCardPosition).
	/// </summary>
	public class SolitaireCardGUI : MonoBehaviour
	{
	}
}
