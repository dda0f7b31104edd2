/*
 * Maps the frozen needle to a hit area by testing collider boxes in the order red, yellow, green,
 * dark green, falling back to BLACK. Only the y extent of each box is compared, so the needle's x
 * and z play no part, and where boxes overlap the earlier color wins.
 */
using UnityEngine;

namespace MelriRia
{
	public class BowPowerBar : MonoBehaviour
	{
	
		public Transform powerBarNiddle;
		public BoxCollider redArea;
		public BoxCollider[] yellowArea;
		public BoxCollider[] greenArea;
		public BoxCollider[] darkGreenArea;

		public BowAndArrowBonus.HitArea Evaluate()
		{
			if (isInArea(powerBarNiddle.position, redArea))
			{
				return BowAndArrowBonus.HitArea.RED;
			}

			//Check yellow area
			foreach (BoxCollider area in yellowArea)
			{
				if (isInArea(powerBarNiddle.position, area))
				{    
					return BowAndArrowBonus.HitArea.YELLOW;
				}
			}

			//Check green area
			foreach (BoxCollider area in greenArea)
			{
				if (isInArea(powerBarNiddle.position, area))
				{
					return BowAndArrowBonus.HitArea.GREEN;
				}
			}

			foreach (BoxCollider darkGrenArea in darkGreenArea)
			{
				if (isInArea(powerBarNiddle.position, darkGrenArea))
				{
					return BowAndArrowBonus.HitArea.DARK_GREEN;
				}
			}

			return BowAndArrowBonus.HitArea.BLACK;
		}

		private bool isInArea(Vector3 position, BoxCollider boxCollider)
		{
			Bounds bounds = boxCollider.bounds;
			var center = bounds.center;

			// Both edges are inclusive: a needle exactly at center.y minus or plus extents.y
			// counts as inside.
			if ((center.y - boxCollider.bounds.extents.y <= position.y))
			{
				if (position.y <= boxCollider.bounds.center.y + boxCollider.bounds.extents.y)
				{
					return true;
				}
			}
			return false;
		}


	}
}
