/*
 * Drives the visuals for a side experience, acting only on a WonderlandMagicSideExperienceWin.
 * DisplaySideExperience fades a mirror sprite in or out, fades a middle-reel mask frame, toggles
 * the side bar animation and swaps background music when the mirror appears. It then reports the
 * win amount through onWinEnd. Awake makes the mirror and mask background transparent at the
 * start. m_MirrorIsVisible tracks the mirror so that its fade-in and music change run once per
 * appearance. Most other interface members are empty or return fixed defaults.
 */
using UnityEngine;

namespace MelriRia
{
	public class WonderlandMagicSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		[SerializeField] private SpriteRenderer mirrorSprite;
		[SerializeField] private SpriteRenderer MiddleReelMaskSprite;
		[SerializeField] private SpriteRenderer MiddleReelMaskBackgroundSprite;
		[SerializeField] private WonderlandMagicSideBarDisplayer wonderlandMagicSideBarDisplayer;
		private string m_MachineTag;
		/// <summary>
		/// Keeps repeated mirror wins from restarting the fade-in and music. A non-mirror
		/// experience clears it when it fades the mirror out.
		/// </summary>
		private bool m_MirrorIsVisible = false;

		private void Awake()
		{
			mirrorSprite.color = new Color(mirrorSprite.color.r, mirrorSprite.color.g, mirrorSprite.color.b, 0);

			MiddleReelMaskBackgroundSprite.color = new Color(MiddleReelMaskBackgroundSprite.color.r,
                                                               MiddleReelMaskBackgroundSprite.color.g,
                                                               MiddleReelMaskBackgroundSprite.color.b, 0);
		}

		/// <summary>
		/// The tag is used later to load the scatter spin sound for this machine.
		/// </summary>
		public void Setup(string machineTag)
		{
			m_MachineTag = machineTag;
		}

		public System.Action<UnityEngine.GameObject, System.Action<Screen>> addScreenToScreenLaunchingQueue { get; set; }

		public void SetOnFreeSpinsUpdate(System.Action onFreeSpinsUpdate)
		{
		}

		public void SetOnDisplayWinGain(System.Action<long> onWinGain)
		{
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, System.Action<long> onWinEnd)
		{
			// A win of any other type is ignored entirely, and onWinEnd is not called for it.
			var winData = win as WonderlandMagicSideExperienceWin;
			if(winData != null)
			{
				if(winData.m_ShouldDisplayExperience)
				{
					if(winData.m_ShouldDisplayMirror)
					{
						if(!m_MirrorIsVisible)
						{
							wonderlandMagicSideBarDisplayer.showBarAnimation(false);

							m_MirrorIsVisible = true;

							Go.addTween(mirrorSprite.Fade(0.5f, 1f));
							SoundManager.sharedManager().changeBackgroundMusic(ResourceManager.sharedManager.LoadSound("scatter_spin_sound", m_MachineTag));
							SoundManager.sharedManager().playSpinSound();
						}
					}
					else
					{
						wonderlandMagicSideBarDisplayer.showBarAnimation(true);

						Go.addTween(mirrorSprite.Fade(0.5f, 0f));
						m_MirrorIsVisible = false;
					}
				}
				else
				{
					// Outside the experience, a bar win hides the mask frame over 0.75s and any
					// other win shows it over 0.2s. The bar animation follows the same flag.
					if(winData.m_ShouldDisplayBar)
					{
						hideFrame();
					}
					else
					{
						displayFrame();
					}

					wonderlandMagicSideBarDisplayer.showBarAnimation(winData.m_ShouldDisplayBar);
				}

				// onWinEnd is called without a null check. For this win type getWinAmount returns
				// 0.
				onWinEnd(win.getWinAmount());
			}
		}

		private void displayFrame()
		{
			GoTween tw = MiddleReelMaskSprite.FadeUUShader(0.2f, 1f);
			Go.addTween(tw);

			Go.addTween(MiddleReelMaskBackgroundSprite.Fade(0.2f, 1f));
		}

		private void hideFrame()
		{
			GoTween tw = MiddleReelMaskSprite.FadeUUShader(0.75f, 0f);
			Go.addTween(tw);

			Go.addTween(MiddleReelMaskBackgroundSprite.Fade(0.75f, 0f));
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

		public void DisplayInitialState(ResultSet spinResult)
		{
		}

		public void DisplayInitialState(CompositeResultSet compResultSet)
		{
		}

		/// <summary>
		/// True exactly when DisplaySideExperience would act on the win.
		/// </summary>
		public bool hasSideExperienceToDisplay(IWin win)
		{
			var winData = win as WonderlandMagicSideExperienceWin;
			return(winData != null);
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

		public bool shouldDisableQuickSpin
		{
			get
			{
				return(false);
			}
		}

		public bool shouldDisableStopSpin
		{
			get
			{
				return(false);
			}
		}
	}
}
