/*
 * Unity component that shows hot-road progress as a needle. Setup stores the collection target and
 * shows the tooltip. DisplayInitialState and DisplaySideExperience rotate the needle by the share
 * collected out of that target. DisplaySideExperience also plays a particle burst, ends the win
 * and can return the needle to zero. The tooltip button and Setup share one fade sequence guarded
 * by isAnimated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace MelriRia
{
	public class HotRoadExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		[SerializeField]
		private GameObject needle;

		[SerializeField]
		private ParticleSystem needleParticle;

		[SerializeField]
		private tk2dUIItem m_ToolTipButton;

		[SerializeField]
		private SpriteRenderer m_ToolTip;

		/// <summary>
		/// True while the tooltip fade sequence runs, so repeated clicks don't start overlapping
		/// fades.
		/// </summary>
		private bool isAnimated = false;

		/// <summary>
		/// Divisor in the needle angle; Setup must set it to a nonzero value before any needle
		/// update.
		/// </summary>
		private int m_TargetToCollect;

		/// <summary>
		/// Stops the particle at load so that it plays only for a win.
		/// </summary>
		void Awake()
		{
			needleParticle.Stop();
			m_ToolTipButton.OnClick += onToolTipClicked;
		}

		public void Setup(int numberOfBonusesToCollect)
		{
			m_TargetToCollect = numberOfBonusesToCollect;
			onToolTipClicked();
		}	

		public void SetOnFreeSpinsUpdate (Action onFreeSpinsUpdate)
		{}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
		}
		
		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideWin = (ISideExperienceWin)win;
				if(sideWin.getSideWinType() == SIDE_WIN_TYPE.HOT_ROAD_WIN)
				{
					// Particles run for 2 seconds, and the needle moves after 0.5 seconds, inside
					// that window.
					needleParticle.Play();			
					StartCoroutine(Tools.waitRoutine(2f, () => {needleParticle.Stop();}));
					StartCoroutine(Tools.waitRoutine(0.5f, () => {
						HotRoadExperienceWin hotWin = (HotRoadExperienceWin)win;
						float ZRotation = needle.transform.localRotation.z;
						int currentCount = hotWin.m_ResultData.CurrentCollected;
						// The angle offset is the collected share of the target times 140: 3
						// collected out of 10 subtracts 42 from the needle's current z value.
						ZRotation -= ((float)currentCount / (float)m_TargetToCollect) * 140f;
						GoTween rotation = needle.transform.localRotationTo(.5f, new Vector3(0f,0f,ZRotation));
						Go.addTween(rotation);
						// The win ends right after the tween starts, without waiting for it to
						// finish; a hot-road win amount is always 0.
						onWinEnd(win.getWinAmount());
						if(hotWin.m_ResultData.ShouldResetNeedle)
						{
							// The needle returns to zero 2 seconds later, which is 2.5 seconds
							// after the display began, over a 0.5-second tween.
							StartCoroutine(resetNeedleAfterDelay(2f));
						}
					}));
				}
			}
		}

		IEnumerator resetNeedleAfterDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			GoTween rotation = needle.transform.localRotationTo(.5f, new Vector3(0f,0f,0f));
			Go.addTween(rotation);
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
		}

		public void DisplayInitialState(CompositeResultSet compResultSet)
		{
		}

		/// <summary>
		/// Uses the same angle rule as a win, but with a 0.1-second tween and no particles, to
		/// restore saved progress; if there is no hot-road record, the needle stays where it is.
		/// </summary>
		public void DisplayInitialState(ResultSet spinResult)
		{
			HotRoadExperienceResultData resultData = spinResult.GetSideExperiencesResultData().Find(x=>x.type == SideExperienceDataType.HOT_ROAD_DATA) as HotRoadExperienceResultData;
			if(resultData != null)
			{
				float ZRotation = needle.transform.localRotation.z;
				ZRotation -= ((float)resultData.CurrentCollected / (float)m_TargetToCollect) * 140f;
				GoTween rotation = needle.transform.localRotationTo(.1f, new Vector3(0f,0f,ZRotation));
				Go.addTween(rotation);
			}
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideWin = (ISideExperienceWin)win;
				return sideWin.getSideWinType() == SIDE_WIN_TYPE.HOT_ROAD_WIN;
			}
			return false;
		}
		
		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}
		
		public IStageData getStageDataByContext(MachineStageDataContext context)
		{
			return null;
		}
		
		public void OnMachineExit()
		{
		 }
		
		public void onBetUpPressed()
		{
		}

		public void onBetDownPressed()
		{
		}
		
		public void onMaxBetPressed()
		{
		}

		public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
		{
		}

		/// <summary>
		/// Starts a fade, then after nested waits of 1 and 4 seconds (5 in total) starts the fade
		/// toward 0 and clears the guard; clicks during that time are ignored.
		/// </summary>
		private void onToolTipClicked()
		{
			if(!isAnimated)
			{
				isAnimated = true;
				Go.addTween(m_ToolTip.Fade(0.7f, 1f));
				StartCoroutine(Tools.waitRoutine(1, () =>
				                                   {
					StartCoroutine(Tools.waitRoutine(4, () =>
					                                   {
						Go.addTween(m_ToolTip.Fade(0.5f, 0f));
						isAnimated = false;
					}));

				}));
			}
		}

		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue {
			get;
			set;
		}
		
		/// <summary>
		/// Hot road never blocks quick spin or stop spin.
		/// </summary>
		public bool shouldDisableQuickSpin 
		{
			get
			{
				return false;
			}
		}

		public bool shouldDisableStopSpin
		{
			get 
			{
				return false;
			}
		}
	}
}
