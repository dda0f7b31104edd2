/*
 * Shows a line-win amount as a text popup that is animated by tween flows run in order by one
 * chain, then removes itself. The first flow triggers the optional sound callback as it begins.
 * When the chain completes, the front entry of the caller's shared winAmountTweens list is removed
 * and passed to onWinGainEnd.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace MelriRia
{
	public class LineWinScaleUp : MonoBehaviour, ILineWinScale
	{



		/// <summary>
		/// Grows from 0.1 to 0.4 scale, waits 0.2 s, then moves to the target while shrinking to
		/// 0.3. Once it ends, it takes the first queued amount and destroys itself.
		/// </summary>
		public void StartAnimation (float delayBeforeDisplayingLineWin, long win, Action OnPlayLineWinSound, Vector3 winTextPosition,
		                            List<long> winAmountTweens, Action<long> onWinGainEnd)
		{
		
			ITextComponent iWinText = (ITextComponent)gameObject.GetComponent(typeof(ITextComponent));
			TextMeshPro winText = gameObject.GetComponent<TextMeshPro>();
			gameObject.transform.localScale = Vector3.one * 0.1f;
			// The popup shows the formatted win, while onWinGainEnd later receives the queued
			// amount, which may be a different value.
			iWinText.text = Tools.getNumericFormatString(win);


			GoTweenChain _goTweenChain = new GoTweenChain();
			_goTweenChain.appendDelay(0);

			GoTweenFlow _flowFirst = new GoTweenFlow();

			GoTween _tweenScaleUp = gameObject.transform.scaleTo(0.3f, Vector3.one * 0.4f);
			_flowFirst.setOnBeginHandler((tween) =>
			                             {
				                             if (OnPlayLineWinSound != null) {
					                             OnPlayLineWinSound();
				                             }
			                             });
			// The target is offset by -1 on z from winTextPosition.
			GoTween _tweenMoveToTarget = gameObject.transform.positionTo(0.2f, winTextPosition + new Vector3(0, 0, -1));
			GoTween _tweenScaleDownToSmaller = gameObject.transform.scaleTo(0.2f, Vector3.one * 0.3f);

			_goTweenChain.setOnCompleteHandler((tween) =>
			                                   {
				                                   // Needs at least one queued amount when the chain
				                                   // ends.
				                                   long winAmountTween = winAmountTweens[0];
				                                   winAmountTweens.RemoveAt(0);
				                                   // Unity defers destruction to the end of the frame,
				                                   // so the callback after it still runs.
				                                   Destroy(gameObject);
				                                   onWinGainEnd(winAmountTween);
			                                   });
		

			GoTweenFlow _flowSecond = new GoTweenFlow();

			_flowFirst.insert(0, _tweenScaleUp);

			// Both tweens are inserted at time 0, so the move and the shrink run at once.
			_flowSecond.insert(0, _tweenMoveToTarget);
			_flowSecond.insert(0, _tweenScaleDownToSmaller);

			_goTweenChain.append(_flowFirst);
			_goTweenChain.appendDelay(0.2f);
			_goTweenChain.append(_flowSecond);

			_goTweenChain.play();
		}


	}
}
