/*
 * Places sticky dragon items during a sticky-symbol side experience and ends that experience on
 * its last spin. OnAfterLinesDisplay creates an item and a small frame over each symbol that turns
 * sticky outside column 0 and stores them in m_PendingStickyWilds. It then fires a lightning bolt
 * toward each new item. On the last spin it drops the frames, hands the items to reel 0, runs the
 * respin animator's end routine and shows the win screen. RunStickySymbolsAnimation later matches
 * stored holders to symbol data by row and column. SetMachineSettings and
 * setReelSystemForAnimation must be called first, because prefab loading and every reel access
 * read those fields.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using GoKit;

namespace MelriRia
{
	/// <summary>
	/// Pairs a created item and its frame with the grid cell it covers, so later lookups can match
	/// it by row and column.
	/// </summary>
	public struct StickySymbolHolder
	{
		public GameObject	sticky_sprite;
		public GameObject 	frame_sprite;
		public int 			row;
		public int 			column;
		public StickySymbolHolder(GameObject sticky_sprite, GameObject frame_sprite, int row, int column)
		{
			this.row 			= row;
			this.column 		= column;
			this.sticky_sprite 	= sticky_sprite;
			this.frame_sprite 	= frame_sprite;
		}
	}
	
	public class DoubleDragonStickySymbolAnimator : 	MonoBehaviour,
														IStickySymbolAnimator
	{
		[SerializeField]
		private GameObject					m_SmallFramePrefab;
		[SerializeField]
		private GameObject 					m_LightninigShootPrefab;
		[SerializeField]
		private GameObject 					m_MachineBackgroundObject;
		[Space(10)]
		[SerializeField]
		private AudioClip 					m_LightninigShootSound;
		[SerializeField]
		[Space(10)]
		private DoubleDragonRespinEndScreen m_RespinEndScreen;

		private bool 						m_PendingExperienceEnd;
		private long						m_PendingWin;
		private bool						m_InRespin;

		private MachineSettings 			m_MachineSettings;
		private IRespinAnimator				m_RespinAnimator;
		/// <summary>
		/// Holders pile up across spins and are cleared only on the last spin, after their items
		/// have been handed to reel 0.
		/// </summary>
		private List<StickySymbolHolder>	m_PendingStickyWilds = new List<StickySymbolHolder>(15);
		private ReelSystem					m_ReelSystem;

		private void Awake()
		{
		}

		private void Start()
		{
		}

		public void SetMachineSettings(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
		}

		public IEnumerator OnAfterLinesDisplay(StickySymbolsSideExperienceWin win)
		{
			// Both values are read here but acted on only after the lightning has finished.
			m_PendingExperienceEnd 	= win.resultData.lastSpin;
			m_PendingWin 			= win.resultData.accumulatedLineWin;
			List<GameObject> new_sticky_symbols = new List<GameObject>(15);
			foreach(StickySymbolsSideExperienceSymbolData data in win.getSymbolsSideExperienceData())
			{
				// Column 0 entries never get an item; stickyRoutine skips them the same way.
				if (data.column == 0)
				{
					continue;
				}
				if (data.shouldBecomeSticky)
				{
					// isBlueDragon picks the prefab: the three blue names load DD_Item_01, and
					// every other name loads DD_Item_02.
					GameObject sticky_sprite_prefab = ResourceManager.sharedManager.LoadPrefab(isBlueDragon(data) ? "DD_Item_01" : "DD_Item_02", m_MachineSettings.MACHINE_TAG);
					GameObject sticky_sprite 		= GameObject.Instantiate(sticky_sprite_prefab);
					GameObject frame_sprite 		= GameObject.Instantiate(m_SmallFramePrefab);
					// The z offset drops by 0.01 per column, so overlapping items stay apart in
					// depth. For example, column 1 gives 4.44 and column 4 gives 4.41 above the
					// symbol's own z.
					sticky_sprite.transform.position 	= data.symbol.transform.position + new Vector3(0f, 0f, 4.45f - data.column * 0.01f);
					sticky_sprite.transform.parent 	= transform;
					frame_sprite.transform.parent 	= sticky_sprite.transform;
					// The frame is parented to the item, so it follows the item and sits 0.05
					// lower in local z.
					frame_sprite.transform.localPosition 	= new Vector3(0f, 0f, -0.05f);
					m_PendingStickyWilds.Add(new StickySymbolHolder(sticky_sprite, frame_sprite, data.row, data.column));
					new_sticky_symbols.Add(sticky_sprite);
				}
			}
			if (new_sticky_symbols.Count > 0)
			{
				// Waits the 0.5 s of the lightning routine before any end-of-experience work.
				yield return StartCoroutine(shootLightninigRoutine(new_sticky_symbols));
			}
			if (m_PendingExperienceEnd)
			{
				foreach(StickySymbolHolder holder in m_PendingStickyWilds)
				{
					// Frames are destroyed, while items are kept and handed to reel 0 as reel
					// objects.
					Destroy(holder.frame_sprite.gameObject);
					m_ReelSystem.reelsList[0].addReelObject(holder.sticky_sprite.gameObject);
				}
				m_PendingStickyWilds.Clear();
				if (m_RespinAnimator == null)
				{
					// Looked up once by the instantiated clone's object name, then cached for
					// later last spins.
					m_RespinAnimator = GameObject.Find("RespinExperience(Clone)").GetComponent<IRespinAnimator>();
				}
				yield return StartCoroutine(m_RespinAnimator.runEndOfExperienceFromStickyExperience());
				if (m_PendingWin > 0)
				{
					// The flag is cleared only by the end screen's callback; until then the loop
					// yields one frame per pass.
					bool screen_open 	= true;
					DoubleDragonRespinEndScreen respin_screen 	= GameObject.Instantiate(m_RespinEndScreen);
					respin_screen.transform.parent 	= transform;
					respin_screen.Create(m_PendingWin, () => screen_open = false);
					while(screen_open)
					{
						yield return null;
					}
				}
			}
			yield break;
		}

		private IEnumerator shootLightninigRoutine(List<GameObject> new_sticky_symbols)
		{
			// The background shakes while all bolts are created in the same frame and share one
			// sound.
			GoTween shake = m_MachineBackgroundObject.transform.shake(2f, new Vector3(10f, 10f, 0f), GoShakeType.Position, 1, false);
			SoundManager.sharedManager().playEffect(m_LightninigShootSound);
			foreach(GameObject sticky in new_sticky_symbols)
			{
				GameObject lightninig 			= GameObject.Instantiate(m_LightninigShootPrefab);
				lightninig.transform.SetParent(m_ReelSystem.reelsList[0].transform, false);
				lightninig.transform.localPosition 		= DoubleDragonRespinAnimator.DRAGON_POSITION_ON_REEL;

				// Each bolt points from the dragon position on reel 0 to its item. Atan2 gives the
				// z rotation, and the x scale is distance / 500. For example, an item 250 units
				// away gets scale 0.5.
				Vector3 toTarget = sticky.transform.position - lightninig.transform.position;
				float dist = toTarget.magnitude;
				float radians = Mathf.Atan2(toTarget.y, toTarget.x);
				float angle = radians * Mathf.Rad2Deg;
				float scaling_factor = dist / 250f * 0.5f;
				lightninig.transform.localRotation 		= Quaternion.Euler(0f, 0f, angle);
				lightninig.transform.localScale 		= new Vector3(scaling_factor, 1f, 1f);

				// Each bolt lives 0.5 s, matching the wait below.
				Destroy(lightninig, 0.5f);
			}
			yield return new WaitForSeconds(0.5f);
		}

		private IEnumerator stickyRoutine(List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData, Action onCompletion)
		{
			foreach (StickySymbolsSideExperienceSymbolData data in symbolsSideExperienceData)
			{
				if (data.column == 0)
				{
					continue;
				}
				foreach(StickySymbolHolder holder in m_PendingStickyWilds)
				{
					// Every holder on a matching cell is applied, so if two shared a cell the
					// later one in the list wins.
					if (holder.column == data.column && holder.row == data.row)
					{
						data.symbol.setAnimatedSymbol(holder.sticky_sprite.GetComponent<IAnimatedSymbol>());
					}
				}
			}
			// The routine never yields before this line. Since StartCoroutine runs until the first
			// yield, onCompletion fires before RunStickySymbolsAnimation returns.
			onCompletion();
			yield break;
		}

		private bool isBlueDragon(StickySymbolsSideExperienceSymbolData data)
		{
			return 	data.symbolName == "NORMAL_1_RESPIN" 	||
					data.symbolName == "NORMAL_1_RESPIN_1" 	||
					data.symbolName == "NORMAL_1_RESPIN_2";
		}

		public void RunStickySymbolsAnimation(List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData, Action onCompletion)
		{
			StartCoroutine(stickyRoutine(symbolsSideExperienceData, onCompletion));
		}

		private IEnumerator finishAnimationRoutineForSticky(Action onCompletion)
		{
			onCompletion();
			yield break;
		}

		private IEnumerator delayForAnimation()
		{
			yield return new WaitForSeconds(1f);
		}

		public void setReelSystemForAnimation(ReelSystem reelSystem)
		{
			m_ReelSystem = reelSystem;
		}

		/// <summary>
		/// Returns null; this animator supplies no symbol grid.
		/// </summary>
		public GameObject[][] getSymbolsForAnimations { get { return null; } }
		public void OnSpinEnd() {}
	}
}
