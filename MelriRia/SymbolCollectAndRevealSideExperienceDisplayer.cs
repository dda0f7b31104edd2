/*
 * Runs the collect and reveal display: a bar of fairy sprites, a ways counter that tweens toward a
 * target, and a grid of leaf sprites. DisplaySideExperience records the target ways and starts
 * displayRoutine. The routine updates the bar, plays reveal animations and particle flights that
 * hide leaves, tweens the counter, and then reports completion. Bar stage, target ways and two
 * reset flags carry over between spins. They let DisplaySideExperienceOnSpinStart fade hidden
 * leaves back in after a reset.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using TMPro;

namespace MelriRia
{
	public class SymbolCollectAndRevealSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		[SerializeField] TextMeshPro waysAmountText;
		[SerializeField] tk2dSprite[] m_BarSprites;
		[SerializeField] GameObject m_ParticleToShootPrefab;
		[SerializeField] GameObject m_ParticleLandPrefab;
		[SerializeField] tk2dSprite[] m_LeavesSprites;
		[SerializeField] GameObject m_GainBonusEffectPrefab;
		[SerializeField] GameObject m_LeavesFillEffectPrefab;
		[SerializeField] Reel[] m_Reels;
		
		[SerializeField] AudioClip m_ElfKissSound;
		[SerializeField] AudioClip m_LeavesSound;
		[SerializeField] AudioClip m_ParticleSound;

		/// <summary>
		/// The number of bar slots currently lit, kept between 0 and m_BarSprites.Length by the
		/// clamp in displayRoutine. It also selects the target in calculateWays.
		/// </summary>
		private int m_BarFillStage;
		
		/// <summary>
		/// Copied from the latest win's didReset. Together with m_ShouldReset it decides whether
		/// the next spin start refills the leaves.
		/// </summary>
		private bool m_ResetBlockNextSpin = false;
		/// <summary>
		/// Set when a particle lands and hides a leaf, and cleared when the refill runs.
		/// </summary>
		private bool m_ShouldReset = false;
		
		private List<SymbolCollectAndRevealSideExperienceSymbolData> m_LastSymbolData = new List<SymbolCollectAndRevealSideExperienceSymbolData>();
		
		/// <summary>
		/// Each entry is read as row, column and an index into m_LastSymbolData that names the
		/// source symbol.
		/// </summary>
		private List<int[]> m_LastRevealedIndexes = new List<int[]>();

		/// <summary>
		/// Backing store for currentNumberOfWays. Setting it directly skips the text update.
		/// </summary>
		public int m_CurrentNumberOfWays { get; set; }

		/// <summary>
		/// animateNumberOfWays tweens this property by name, so the text is rewritten on every
		/// tween step.
		/// </summary>
		public int currentNumberOfWays
		{
			get { return m_CurrentNumberOfWays; }
			set
			{
				m_CurrentNumberOfWays = value;
				waysAmountText.text = m_CurrentNumberOfWays.ToString();
			}
		}

		private int m_TargetNumberOfWays { get; set; }
		
		/// <summary>
		/// Set whenever the target changes. animateNumberOfWays only starts a tween while this is
		/// true, and then clears it.
		/// </summary>
		private bool m_NumberOfWaysChanged = false;
		
		/// <summary>
		/// Kept so a new counter tween can destroy the one still running.
		/// </summary>
		private GoTween m_CurrentWaysTween;
		
		public void SetOnFreeSpinsUpdate (Action onFreeSpinsUpdate )
		{
		}
		
		public void SetOnDisplayWinGain (Action<long> onWinGain )
		{
		}
		
		public void DisplaySideExperience( IWin win, bool isStopSpinPressed, System.Action<long> onWinEnd)
		{
			SymbolCollectAndRevealSideExperienceWin symbolCollectAndRevealSideExperienceWin = (SymbolCollectAndRevealSideExperienceWin) win;
			
			// Compared with the target, not the shown count, so a repeated value does not mark a
			// change. displayRoutine may still replace this target from the bar stage.
			if (symbolCollectAndRevealSideExperienceWin.sideExperienceResultData.amountOfWays != m_TargetNumberOfWays)
			{
				m_NumberOfWaysChanged = true;
				m_TargetNumberOfWays = symbolCollectAndRevealSideExperienceWin.sideExperienceResultData.amountOfWays;
			}
				
			StartCoroutine(displayRoutine(symbolCollectAndRevealSideExperienceWin, onWinEnd));
		}
		
		/// <summary>
		/// Maps the bar stage to a target: stages 1 to 5 each have a fixed count, and any other
		/// stage, including 0, gives 243. For example, stage 2 gives 1080.
		/// </summary>
		private void calculateWays()
		{
			switch (m_BarFillStage)
			{
			case 1:
				m_TargetNumberOfWays = 540;
				break;
			case 2:
				m_TargetNumberOfWays = 1080;
				break;
			case 3:
				m_TargetNumberOfWays = 2160;
				break;
			case 4:
				m_TargetNumberOfWays = 4320;
				break;
			case 5:
				m_TargetNumberOfWays = 7776;
				break;
			default:
				m_TargetNumberOfWays = 243;
				break;
			}
		}
		
		private IEnumerator displayRoutine(SymbolCollectAndRevealSideExperienceWin win, System.Action<long> onWinEnd)
		{
			SymbolCollectAndRevealSideExperienceResultData data = win.sideExperienceResultData;
			List<SymbolCollectAndRevealSideExperienceSymbolData> symbolData = win.symbolSideExperienceData;
			
			if (0 != data.amountOfOverallFairySymbols)
			{
				// New slots run from the current stage up to the stage plus this spin's fairies,
				// capped at the bar length. With 5 sprites, stage 2 and 2 fairies light slots 2
				// and 3, giving stage 4 and a target of 4320. With stage 4 and 2 fairies only slot
				// 4 lights.
				int numFairiesToShow = Mathf.Clamp(m_BarFillStage + win.sideExperienceResultData.amountOfFairySymbolsThisSpin,0,m_BarSprites.Length);
				for (int i = m_BarFillStage; i < numFairiesToShow; ++i )
				{
					var newFairy = GameObject.Instantiate(m_GainBonusEffectPrefab);
					// The gain effect removes itself after one second.
					GameObject.Destroy(newFairy, 1);
					newFairy.transform.position = m_BarSprites[i].transform.position + Vector3.back * 2;
					m_BarSprites[i].SetSprite(0);
				}
				
				m_BarFillStage = numFairiesToShow;	
				m_NumberOfWaysChanged = true;
				calculateWays();
			}
			else
			{
				// No fairies overall while the bar is lit means the count has reset. All slots go
				// back to sprite 1, the stage returns to 0, and the target becomes 243.
				if (0 != m_BarFillStage)
				{
					m_BarFillStage = 0;
					
					for (int i = 0; i < m_BarSprites.Length; ++i)
					{
						m_BarSprites[i].SetSprite(1);
					}
					m_NumberOfWaysChanged = true;
					calculateWays();
				}
			}
			
			m_LastSymbolData.Clear();
			m_LastSymbolData.AddRange(symbolData);
			
			m_LastRevealedIndexes.Clear();
			// symbolIndex values in these entries index m_LastSymbolData, so both lists must come
			// from the same win.
			m_LastRevealedIndexes.AddRange(data.revealedIndexes);

			m_ResetBlockNextSpin = data.didReset;
			
			// Run re-trigger anims
			
			if ( m_LastRevealedIndexes.Count > 0 )
			{
				for (int i = 0; i < m_LastRevealedIndexes.Count; ++i)
				{
					int row = m_LastRevealedIndexes[i][0];
					int col = m_LastRevealedIndexes[i][1];
					int symbolIndex = m_LastRevealedIndexes[i][2];
					
					// The source symbol is looked up as m_Reels[row].symbolList[col] using the
					// stored entry's row and col, and the event receives the revealed row. One
					// MoveNext starts the animation without waiting for it to finish.
					var animIterator = m_Reels[m_LastSymbolData[symbolIndex].row].symbolList[m_LastSymbolData[symbolIndex].col].getAnimationForEvent(SymbolAnimationEvents.ON_SPECIAL_WIN_DISPLAY, row);
					if(null != animIterator)
						animIterator.MoveNext();
				}
			}
			// Run particles
			
			if ( m_LastRevealedIndexes.Count > 0 )
			{
				// Gives the reveal animations a 0.6 second lead before the particles launch.
				yield return new WaitForSeconds(0.6f);
				SoundManager.sharedManager().playEffect(m_ElfKissSound);
				
				for (int i = 0; i < m_LastRevealedIndexes.Count; ++i)
				{
					int row = m_LastRevealedIndexes[i][0];
					int col = m_LastRevealedIndexes[i][1];
					int symbolIndex = m_LastRevealedIndexes[i][2];
					
					var particle = GameObject.Instantiate(m_ParticleToShootPrefab).GetComponent<ParticleSystem>();
					
					Vector3 start_pos = m_Reels[m_LastSymbolData[symbolIndex].row].symbolList[m_LastSymbolData[symbolIndex].col].sprite.transform.position;
					// Start and target both sit 5 units below the first leaf sprite's z, so the
					// whole flight stays on one depth.
					start_pos.z = m_LeavesSprites[0].transform.position.z - 5;
					
					particle.transform.position = start_pos;
					
					Vector3 target_pos = m_Reels[row].symbolList[col].sprite.transform.position;
					target_pos.z = m_LeavesSprites[0].transform.position.z - 5;
					
					// The curve's middle point lies 100 units right of the target when the
					// revealed row is greater than the source row, and 100 units left otherwise,
					// at a fixed y of 166. For example, source row 1 and target row 3 bend to the
					// right.
					Vector3 anchorPoint = (row - m_LastSymbolData[symbolIndex].row) > 0 ? 
						new Vector3(target_pos.x + 100, 166) : new Vector3(target_pos.x - 100, 166);
					
					anchorPoint += Vector3.forward * start_pos.z;
					
					var pathPoints = new Vector3[] { start_pos, anchorPoint, target_pos };
					
					var path = new GoSpline(pathPoints, false);
					// Each particle follows the three-point spline for one second with QuadInOut
					// easing.
					Go.to(particle.transform, 1.0f, new GoTweenConfig()
						.positionPath(path)
						.setEaseType(GoEaseType.QuadInOut)
						.onComplete(delegate(AbstractGoTween t) {	
							var landParticle = GameObject.Instantiate(m_ParticleLandPrefab).GetComponent<ParticleSystem>();
							landParticle.transform.parent = transform;
							// The landing effect appears where the flying particle ended and is
							// parented to this object.
							landParticle.transform.position = ((Transform)((GoTween)t).target).position;
							
							SoundManager.sharedManager().playEffect ( m_ParticleSound );
							
							StartCoroutine(Tools.waitRoutine(0.1f, () => {
								// The leaf index is (2 - col) * 5 + row. Column 0, row 3 gives 13,
								// and column 2, row 0 gives 0. Columns 0 to 2 and rows 0 to 4
								// cover indexes 0 to 14.
								var index = (2-col) * 5 + row;
								// Marks that a leaf is now hidden, so a later spin start can
								// refill the grid.
								m_ShouldReset = true;
								if (m_LeavesSprites[index])
								{
									m_LeavesSprites[index].gameObject.SetActive(false);
								}
							}));
						}));
					
					// Launches are 0.1 seconds apart, and the loop does not wait for any flight to
					// finish.
					yield return new WaitForSeconds(0.1f);
				}
				
				SoundManager.sharedManager().playEffect(m_LeavesSound);
				yield return new WaitForSeconds(0.5f);
				// Runs 0.5 seconds after the last launch, while that particle's one-second flight
				// is still under way.
				animateNumberOfWays();
			}
			
			// Always reports 0. Without reveals the counter is not tweened here, so a pending
			// change waits for a later animateNumberOfWays call.
			if (onWinEnd != null)
				onWinEnd(0);
		}

		public void DisplayInitialState(CompositeResultSet compResultSet)
		{
		}

		public void DisplaySideExperienceOnSpinStart(ISpinResult spinResult)
		{
			// Refills only when a leaf has been hidden and the latest win reported a reset.
			if (m_ShouldReset && m_ResetBlockNextSpin)
			{
				animateNumberOfWays();
				
				m_ShouldReset = false;
				
				GoTweenFlow active = new GoTweenFlow();
				Color targetColour = new Color(1, 1, 1, 0);
				int insertCount = 0;
				
				var newFillEffect = GameObject.Instantiate(m_LeavesFillEffectPrefab);
				newFillEffect.transform.parent = transform;
				// The fill effect removes itself after three seconds.
				GameObject.Destroy(newFillEffect, 3);
				
				for (int i = 0; i < m_LeavesSprites.Length; ++i)
				{
			        int col = i / 5;
					int row = i % 5;
					// Remaps i to the same index formula used when hiding leaves. So i 0 to 4
					// visit indexes 10 to 14, i 5 to 9 visit 5 to 9, and i 10 to 14 visit 0 to 4.
					// With more than 15 sprites the index goes below 0.
					int index = (2-col) * 5 + row;
					if (m_LeavesSprites[index] && m_LeavesSprites[index].gameObject.activeSelf == false)
					{
						// A "from" tween: each hidden leaf is activated when its tween begins and
						// fades in from transparent white to its own colour over half a second.
						GoTween tween = new GoTween(m_LeavesSprites[index], 0.5f, 
											  		new GoTweenConfig()
											  		.setIsFrom()
											  		.onBegin((_t) => {
											  			m_LeavesSprites[index].gameObject.SetActive(true);
											  		})
											  		.colorProp("color", targetColour));
			
						// Each leaf starts 0.05 seconds after the previous one, so the third
						// hidden leaf begins at 0.1 seconds.
						active.insert(insertCount * 0.05f, tween);
						++insertCount;
					}
				}
				active.play();
				
				SoundManager.sharedManager().playEffect(m_LeavesSound);
			}	
		}

		public void DisplaySideExperienceOnFollowUpSpin(ISpinResult spinResult)
		{
		}
		
		private void animateNumberOfWays()
		{
			if (m_NumberOfWaysChanged)
			{
				m_NumberOfWaysChanged = false;
				if (m_CurrentWaysTween != null)
				{
					m_CurrentWaysTween.destroy();
				}
				
				// Tweens the count to the target over one second through the currentNumberOfWays
				// setter.
				m_CurrentWaysTween = Go.to(this, 1, new GoTweenConfig().intProp("currentNumberOfWays", m_TargetNumberOfWays));
			}
		}

		public void DisplaySideExperienceOnSpinEnd()
		{
		}

		public void DisplayInitialState(ResultSet spinResult)
		{
			var sideExperienceResultData = spinResult.GetSideExperiencesResultData();
			foreach (var sideExperienceResult in sideExperienceResultData)
			{
				// Every side experience result is cast to this type, so the result set must hold
				// only collect and reveal entries.
				var experienceResult = (SymbolCollectAndRevealSideExperienceResultData)sideExperienceResult;
				
				currentNumberOfWays = experienceResult.amountOfWays;
				
				// Empties the bar and shows every leaf, but leaves the target ways, the reset
				// flags and the stored reveal data as they were.
				m_BarFillStage = 0;
				foreach (var fairySprite in m_BarSprites)
				{
					fairySprite.SetSprite(1);
				}

				for (int i = 0; i < m_LeavesSprites.Length; ++i)
				{
					if ( m_LeavesSprites[ i ] )
					{
						m_LeavesSprites[i].gameObject.SetActive(true);
					}
				}
			}
		}

		public bool hasSideExperienceToDisplay(IWin win)
		{
			// Because of the && short-circuit, the cast only runs for side experience wins.
			return win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE && 
				((ISideExperienceWin) win).getSideWinType() == SIDE_WIN_TYPE.SYMBOLCOLLECTANDREVEAL_WIN;
		}

		public bool shouldPromptProgressLossOnExit()
		{
			return false;
		}
		
	public IStageData getStageDataByContext (MachineStageDataContext context)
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
		
		public void OnAutoSpinStatusChanged ( bool isAutoSpinOn )
		{
		}
		
		public System.Action<GameObject, System.Action<Screen>> addScreenToScreenLaunchingQueue
		{
			// Returns null and ignores assignments, so this displayer queues no screens.
			get { return null; }
			set { }
		}
		
		public bool shouldDisableQuickSpin { get { return false; } }
		public bool shouldDisableStopSpin { get { return false; } }
	}
}
