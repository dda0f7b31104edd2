using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows a line win's amount growing at the win text, then reports the amount shown.
	/// </summary>
	public interface ILineWinScale
	{
		void StartAnimation(float delayBeforeDisplayingLineWin, long win, Action OnPlayLineWinSound, Vector3 winTextPosition,
			List<long> winAmountTweens, Action<long> onWinGainEnd);
	}
}
