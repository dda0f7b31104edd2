/*
 * MonoBehaviour that plays the second-strike bingo-frame animation for a SecondStrikeWin.
 * DisplaySideExperience sets the speed and starts routine. routine fades the frame in, places
 * decoy and winning symbols on random slots of a 60-slot ring, and runs a highlight once around
 * the ring to a target slot. On a win, each winning frame symbol flies onto its reel Symbol
 * through frameSymbolFlyToTargetRoutine. The routine then fades the frame out, re-skins the reel
 * symbols, destroys the frame symbols and calls onWinEnd with 0. Create must run first, because
 * routine reads sprite names from m_MachineSettings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace MelriRia
{
	public class SecondStrikeDisplayer : MonoBehaviour, ISideExperienceDisplayer
	{
		/// <summary>
		/// Ring layout in getPositionForFrameIndex: 11 slots step along y from the start, 20 step
		/// along x on the far row, 10 step back along y on the far column, and 19 step back along x
		/// on the start row, closing the loop.
		/// </summary>
		private static readonly int BINGO_FRAME_SLOTS_COUNT = 60;

		[SerializeField] private SpriteRenderer m_FrameSprite;

		[SerializeField] private SpriteRenderer m_FrameHightLightSprite;

		[SerializeField] private tk2dSpriteAnimator m_SymbolTransformAnimation;

		[SerializeField] private tk2dSpriteAnimator m_BingoWinAnimation;

		[SerializeField] private tk2dSprite m_BingoFrameSymbol;

		[SerializeField] private Vector3 m_BingoSymbolsStartingPos;

		[SerializeField] private Vector3 m_BingoSymbolsDeltaPos;

		[SerializeField] private AudioClip m_WinSound;

		[SerializeField] private AudioClip m_LoseSound;

		[SerializeField] private AudioClip m_SymbolFlySound;

		[SerializeField] private AudioClip m_RunSound;

		private MachineSettings m_MachineSettings;

		/// <summary>
		/// Can exceed 59 while the highlight runs, because positions wrap by modulo.
		/// </summary>
		private int m_CurrentFrameHightLightSlot;

		/// <summary>
		/// 1 at normal speed and 0.75 when stop-spin was pressed; it scales every tween length and
		/// wait in the routines.
		/// </summary>
		private float m_AnimationTimeMultiplier = 1f;

		private void Awake()
		{
			// The frame stays hidden until routine shows it.
			m_FrameSprite.gameObject.SetActive(value: false);
		}

		/// <summary>
		/// Finds the displayer among the machine's children and gives it the settings. It returns
		/// null when the machine has no such child.
		/// </summary>
		public static ISideExperienceDisplayer Create(Machine machine, MachineSettings machineSettings)
		{
			SecondStrikeDisplayer displayer = machine.GetComponentInChildren<SecondStrikeDisplayer>();
			if (displayer != null)
			{
				displayer.m_MachineSettings = machineSettings;
			}
			return displayer;
		}

		private Vector3 getPositionForFrameIndex(int index)
		{
			// Wrap lets the highlight tween count past 59. Example: 75 % 60 = 15, which lands on
			// the second edge at x = 4·dx and y = 11·dy.
			index %= BINGO_FRAME_SLOTS_COUNT;
			if (index < 11)
			{
				return m_BingoSymbolsStartingPos + new Vector3(0f, m_BingoSymbolsDeltaPos.y * index, 0f);
			}
			if (index < 31)
			{
				return m_BingoSymbolsStartingPos + new Vector3(m_BingoSymbolsDeltaPos.x * (index - 11), m_BingoSymbolsDeltaPos.y * 11f, 0f);
			}
			if (index < 41)
			{
				return m_BingoSymbolsStartingPos + new Vector3(m_BingoSymbolsDeltaPos.x * 19f, m_BingoSymbolsDeltaPos.y * (41 - index), 0f);
			}
			if (index < 60)
			{
				return m_BingoSymbolsStartingPos + new Vector3(m_BingoSymbolsDeltaPos.x * (60 - index), 0f, 0f);
			}
			return Vector3.zero;
		}

		/// <summary>
		/// Tweened by name through IntTweenProperty in routine; the setter moves the highlight
		/// sprite to the slot, offset 0.05 along z.
		/// </summary>
		public int frameHightLightSlot
		{
			get
			{
				return m_CurrentFrameHightLightSlot;
			}
			set
			{
				m_CurrentFrameHightLightSlot = value;
				m_FrameHightLightSprite.transform.position = getPositionForFrameIndex(m_CurrentFrameHightLightSlot) + new Vector3(0f, 0f, 0.05f);
			}
		}

		/// <summary>
		/// Each yield waits for one stage to finish, so the frame, highlight, flights and cleanup
		/// run strictly in sequence.
		/// </summary>
		private IEnumerator routine(SecondStrikeWin win, Action<long> onWinEnd)
		{
			// A loss is marked by the winning symbol being LOSING_SYMBOL_TYPE.
			bool did_won = win.data.winningSymbol != SecondStrikeSideExperience.LOSING_SYMBOL_TYPE;
			m_FrameSprite.gameObject.SetActive(value: true);
			m_FrameSprite.color = new Color(1f, 1f, 1f, 0f);
			GoTween fade_tween = m_FrameSprite.Fade(0.5f * m_AnimationTimeMultiplier, 1f);
			Go.addTween(fade_tween);
			yield return StartCoroutine(fade_tween.waitForCompletion());
			List<tk2dSprite> dummy_frame_symbols = new List<tk2dSprite>();
			List<tk2dSprite> winning_frame_symbols = new List<tk2dSprite>();
			// Pool of free slots. Each placed symbol removes its slot, so no two symbols share
			// one.
			List<int> frame_slots = new List<int>(BINGO_FRAME_SLOTS_COUNT);
			for (int j = 0; j < BINGO_FRAME_SLOTS_COUNT; j++)
			{
				frame_slots.Add(j);
			}
			int target_slot = 0;
			GoTweenFlow tween_group = new GoTweenFlow();
			// i = -1 handles the winning symbol before the otherSymbols array. Entries that are
			// the losing type are skipped.
			for (int i = -1; i < win.data.otherSymbols.Length; i++)
			{
				int symbol;
				if (i == -1)
				{
					symbol = win.data.winningSymbol;
				}
				else
				{
					symbol = win.data.otherSymbols[i];
				}
				if (symbol == SecondStrikeSideExperience.LOSING_SYMBOL_TYPE)
				{
					continue;
				}
				// Decoys get a random count from MIN_WIN_COUNT to MAX_WIN_COUNT inclusive (the +1
				// is needed because the int range excludes its upper bound). The winning symbol
				// gets one frame symbol per entry in symbolData.
				int count = Random.Range(SecondStrikeSideExperience.MIN_WIN_COUNT, SecondStrikeSideExperience.MAX_WIN_COUNT + 1);
				if (symbol == win.data.winningSymbol)
				{
					count = win.data.symbolData.Length;
				}
				string symbol_sprite = m_MachineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbol)[0];
				for (int k = 0; k < count; k++)
				{
					// Stops with one slot still free, so the losing branch below always has an
					// empty slot to aim at.
					if (frame_slots.Count == 1)
					{
						break;
					}
					int random_index = Random.Range(0, frame_slots.Count);
					int frame_slot_index = frame_slots[random_index];
					frame_slots.RemoveAt(random_index);
					Vector3 symbol_position = getPositionForFrameIndex(frame_slot_index);
					tk2dSprite frame_symbol = Object.Instantiate(m_BingoFrameSymbol);
					frame_symbol.transform.parent = base.transform;
					frame_symbol.transform.position = symbol_position;
					frame_symbol.SetSprite(symbol_sprite);
					if (win.data.winningSymbol == symbol)
					{
						winning_frame_symbols.Add(frame_symbol);
						// On a win, the highlight ends on the last winning slot placed.
						target_slot = frame_slot_index;
					}
					else
					{
						dummy_frame_symbols.Add(frame_symbol);
					}
					// Every symbol pops in from zero scale. All tweens are inserted at time 0 of
					// the flow, so they play together.
					GoTween tile_tween = frame_symbol.transform.scaleFrom(0.3f * m_AnimationTimeMultiplier, new Vector3(0f, 0f, 1f));
					tile_tween.easeType = GoEaseType.BackOut;
					tween_group.insert(0f, tile_tween);
				}
			}
			tween_group.play();
			yield return StartCoroutine(tween_group.waitForCompletion());
			if (!did_won)
			{
				// A losing spin aims the highlight at an empty slot.
				target_slot = frame_slots[Random.Range(0, frame_slots.Count)];
			}
			yield return new WaitForSeconds(1f * m_AnimationTimeMultiplier);
			m_FrameHightLightSprite.gameObject.SetActive(value: true);
			frameHightLightSlot = 0;
			// Tweening to target + 60 makes the highlight run one full loop first. Example: target
			// 7 tweens 0 → 67, and 67 % 60 puts the sprite on slot 7.
			GoTweenConfig highlight_config = new GoTweenConfig().addTweenProperty(new IntTweenProperty("frameHightLightSlot", target_slot + BINGO_FRAME_SLOTS_COUNT));
			GoTween highlight_tween = Go.to(this, 3f * m_AnimationTimeMultiplier, highlight_config);
			highlight_tween.easeType = GoEaseType.SineInOut;
			highlight_tween.play();
			// The run sound loops for exactly as long as the highlight moves.
			AudioSource loop_run_sound = SoundManager.sharedManager().PlayEffectLooped(m_RunSound);
			yield return StartCoroutine(highlight_tween.waitForCompletion());
			SoundManager.sharedManager().StopEffectLooped(loop_run_sound);
			if (!did_won)
			{
				SoundManager.sharedManager().playEffect(m_LoseSound);
				// Extra pause only on a loss, after the lose sound.
				yield return new WaitForSeconds(1f * m_AnimationTimeMultiplier);
			}
			// Stores the slot back in the 0–59 range at the same position.
			frameHightLightSlot = target_slot;
			m_FrameHightLightSprite.gameObject.SetActive(value: false);
			List<string> winning_symbol_sprites = null;
			if (did_won)
			{
				SoundManager.sharedManager().playEffect(m_WinSound);
				List<Coroutine> symbol_frame_coroutines = new List<Coroutine>();
				winning_symbol_sprites = m_MachineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)win.data.winningSymbol);
				for (int l = 0; l < win.data.symbolData.Length; l++)
				{
					SecondStrikeSymbolData symbol_data = win.data.symbolData[l];
					// Takes winning frame symbols from the end of the list, so the last one placed
					// flies to symbolData[0].
					tk2dSprite frame_symbol = winning_frame_symbols[winning_frame_symbols.Count - l - 1];
					Coroutine symbol_coroutine = frame_symbol.StartCoroutine(frameSymbolFlyToTargetRoutine(frame_symbol, symbol_data.symbol));
					symbol_frame_coroutines.Add(symbol_coroutine);
					// Flights start 0.75 s apart (scaled) and overlap; the loop below then waits
					// for each one to finish.
					yield return new WaitForSeconds(0.75f * m_AnimationTimeMultiplier);
				}
				foreach (Coroutine coroutine in symbol_frame_coroutines)
				{
					yield return coroutine;
				}
			}
			foreach (tk2dSprite dummy_symbol in dummy_frame_symbols)
			{
				Object.Destroy(dummy_symbol.gameObject);
			}
			GoTween frame_out_tween = m_FrameSprite.Fade(0.5f * m_AnimationTimeMultiplier, 0f);
			Go.addTween(frame_out_tween);
			yield return StartCoroutine(frame_out_tween.waitForCompletion());
			m_FrameSprite.gameObject.SetActive(value: false);
			if (did_won)
			{
				// The reel symbols are re-skinned as the winning symbol only after the frame fades
				// out. Their colour is reset to opaque white, undoing the fade that
				// frameSymbolFlyToTargetRoutine applied.
				foreach (SecondStrikeSymbolData winning_symbol_data in win.data.symbolData)
				{
					winning_symbol_data.symbol.setSymbol(0, winning_symbol_sprites, m_MachineSettings.HEIGHT_CONFIGURATION);
					winning_symbol_data.symbol.sprite.color = Color.white;
				}
			}
			foreach (tk2dSprite winning_symbol in winning_frame_symbols)
			{
				Object.Destroy(winning_symbol.gameObject);
			}
			// Second strike reports no amount of its own.
			onWinEnd(0L);
		}

		/// <summary>
		/// Plays a burst at the frame symbol and bounces it to 0.6 scale. Then it spawns the
		/// transform animation on the reel symbol and moves the frame symbol onto it. During that
		/// move the frame symbol grows back to scale 1 while the reel sprite fades out.
		/// </summary>
		private IEnumerator frameSymbolFlyToTargetRoutine(tk2dSprite symbol, Symbol target_symbol)
		{
			tk2dSpriteAnimator bingo_win_animator = Object.Instantiate(m_BingoWinAnimation);
			bingo_win_animator.transform.parent = base.transform;
			// The z offsets of -0.1 here and -0.2 below layer the spawned animations apart from
			// the symbols.
			bingo_win_animator.transform.position = symbol.transform.position + new Vector3(0f, 0f, -0.1f);
			bingo_win_animator.Play();
			bingo_win_animator.StartCoroutine(destroyAnimationOnCompleteClip(bingo_win_animator, bingo_win_animator.DefaultClip));
			GoTween first_scale_in_tween = symbol.transform.scaleTo(0.5f * m_AnimationTimeMultiplier, new Vector3(0.6f, 0.6f, 1f));
			first_scale_in_tween.easeType = GoEaseType.BounceOut;
			first_scale_in_tween.play();
			yield return symbol.StartCoroutine(first_scale_in_tween.waitForCompletion());
			tk2dSpriteAnimator frame_animator = Object.Instantiate(m_SymbolTransformAnimation);
			frame_animator.transform.parent = base.transform;
			frame_animator.transform.position = target_symbol.transform.position + new Vector3(0f, 0f, -0.2f);
			frame_animator.Play();
			frame_animator.StartCoroutine(destroyAnimationOnCompleteClip(frame_animator, frame_animator.DefaultClip));
			// The frame symbol is shifted -0.2 along z for the flight and shifted back at the end.
			// The target keeps this z, so the move itself is only in x and y.
			symbol.transform.Translate(new Vector3(0f, 0f, -0.2f));
			GoTweenFlow tweens = new GoTweenFlow();
			Vector3 tween_target_pos = target_symbol.transform.position;
			tween_target_pos.z = symbol.transform.position.z;
			GoTween frame_symbol_pos_tween = symbol.transform.positionTo(0.5f * m_AnimationTimeMultiplier, tween_target_pos);
			GoTween frame_symbol_scale_tween = symbol.transform.scaleTo(0.5f * m_AnimationTimeMultiplier, 1f);
			tweens.insert(0f, frame_symbol_pos_tween);
			tweens.insert(0f, frame_symbol_scale_tween);
			GoTween fade_out_tween = target_symbol.sprite.Fade(0.3f * m_AnimationTimeMultiplier, 0f);
			fade_out_tween.easeType = GoEaseType.BackIn;
			tweens.insert(0f, fade_out_tween);
			tweens.play();
			SoundManager.sharedManager().playEffect(m_SymbolFlySound);
			yield return symbol.StartCoroutine(tweens.waitForCompletion());
			symbol.transform.Translate(new Vector3(0f, 0f, 0.2f));
		}

		private IEnumerator destroyAnimationOnCompleteClip(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
		{
			do
			{
				yield return new WaitForEndOfFrame();
			}
			while (animator.IsPlaying(clip));
			Object.Destroy(animator.gameObject);
		}

		public void SetOnFreeSpinsUpdate(Action onFreeSpinsUpdate)
		{
		}

		public void SetOnDisplayWinGain(Action<long> onWinGain)
		{
		}

		public void DisplaySideExperience(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			SecondStrikeWin experience_win = (SecondStrikeWin)win;
			// Only the two positions that the director emits for this animation start routine. Any
			// other position, such as the after-line win, ends at once with 0.
			if (experience_win.winPosition == SideExperienceWinPosition.BEFORE_SCATTER_DISPLAY || experience_win.winPosition == SideExperienceWinPosition.BEFORE_SPIN_END)
			{
				if (isStopSpinPressed)
				{
					// Stop-spin shortens every timing to three quarters. Example: the 3 s
					// highlight run takes 2.25 s.
					m_AnimationTimeMultiplier = 0.75f;
				}
				else
				{
					m_AnimationTimeMultiplier = 1f;
				}
				StartCoroutine(routine(experience_win, onWinEnd));
			}
			else
			{
				onWinEnd(0L);
			}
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

		public bool hasSideExperienceToDisplay(IWin win)
		{
			// The side-type check runs only after the win type confirms a side-experience win,
			// which the cast to ISideExperienceWin depends on.
			if (win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE && ((ISideExperienceWin)win).getSideWinType() == SIDE_WIN_TYPE.SECOND_STRIKE_WIN)
			{
				return true;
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

		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public bool shouldDisableQuickSpin => false;

		public bool shouldDisableStopSpin => false;

		public void OnAutoSpinStatusChanged(bool isAutoSpinOn)
		{
		}
	}
}
