/*
 * Reports to the owning bonus when a ball stops touching this peg.
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
	public class MegaBallPeg : MonoBehaviour
	{
		public MegaBallBonus m_Bonus;
		
		
		private void OnCollisionExit2D(Collision2D other)
		{
			// The report fires when contact ends, and the bonus hides the peg in response.
			m_Bonus.onPegCollosion(this);
		}
	}
}
