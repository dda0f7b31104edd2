/*
 * Decides whether a cascading spin result should cascade, and returns the grid positions of the
 * symbols to cascade as Vector2 values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public interface ICascadeLogicExtension
	{
		bool shouldCascade(CascadingSpinResult results);
		List<Vector2> getCascadeSymbolsToCascade(ResultSymbolData[][] resultSet);
	}
}
