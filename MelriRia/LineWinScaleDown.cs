/*
 * Animates a line-win label. It appears transparent at four times its size, fades in while scaling
 * to normal, pauses, then moves to the given position while shrinking. At the end it destroys
 * itself and reports one queued amount.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace MelriRia
{
	public class LineWinScaleDown : MonoBehaviour, ILineWinScale
	{

		public void StartAnimation (float delayBeforeDisplayingLineWin, long win, Action OnPlayLineWinSound, Vector3 winTextPosition,
		                            List<long> winAmountTweens, Action<long> onWinGainEnd)
		{
			// Both an ITextComponent and a TextMeshPro must be on this object: the first sets the
			// text and the second is faded.
			ITextComponent iWinText = (ITextComponent)gameObject.GetComponent(typeof(ITextComponent));
			TextMeshPro winText = gameObject.GetComponent<TextMeshPro>();
			winText.color = new Color(1,1,1, 0);
			gameObject.transform.localScale = Vector3.one * 4f;
			iWinText.text = Tools.getNumericFormatString(win);


			GoTweenChain _goTweenChain = new GoTweenChain();
			_goTweenChain.appendDelay(delayBeforeDisplayingLineWin);

			GoTweenFlow _flowFirst = new GoTweenFlow();

			GoTween _tweenFadeToFull = winText.Fade(0.3f, 1f);
			GoTween _tweenScaleUpToNormal = gameObject.transform.scaleTo(0.3f, Vector3.one);
			// The sound callback fires when the first flow begins, right after the initial delay.
			_flowFirst.setOnBeginHandler((tween) =>
			                             {
				                             if (OnPlayLineWinSound != null) {
					                             OnPlayLineWinSound();
				                             }
			                             });
			GoTween _tweenMoveTo = gameObject.gameObject.transform.positionTo(0.4f, winTextPosition + new Vector3(0, 0, -1));
			GoTween _tweenScaleDownToSmaller = gameObject.transform.scaleTo(0.5f, Vector3.one * 0.3f);

			// The head of the shared winAmountTweens list is taken and removed, so the list needs
			// one entry for each finished animation, used in completion order. onWinGainEnd is
			// called without a null check.
			_goTweenChain.setOnCompleteHandler((tween) =>
			                                   {
				                                   long winAmountTween = winAmountTweens[0];
				                                   winAmountTweens.RemoveAt(0);
				                                   Destroy(gameObject);
				                                   onWinGainEnd(winAmountTween);
			                                   });



			GoTweenFlow _flowSecond = new GoTweenFlow();

			_flowFirst.insert(0, _tweenFadeToFull);
			_flowFirst.insert(0, _tweenScaleUpToNormal);


			_flowSecond.insert(0, _tweenMoveTo);
			_flowSecond.insert(0, _tweenScaleDownToSmaller);


			// The timeline is the delay, 0.3 s of fade and scale, a 0.2 s pause, then 0.5 s of
			// shrinking with a 0.4 s move. With a 0.5 s delay the label is destroyed at 1.5 s.
			_goTweenChain.append(_flowFirst);
			_goTweenChain.appendDelay(0.2f);
			_goTweenChain.append(_flowSecond);

			_goTweenChain.play();
		}


	}
}
