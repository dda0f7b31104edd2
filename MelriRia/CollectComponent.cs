using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Counts down to the next free collect, either the regular hourly one or the daily coin store
	/// one. Once a second it raises onCollectChange with the label to show (the time left as
	/// "hh:mm:ss", or COLLECT_LABEL when the bonus can be taken) and whether it can be taken; the
	/// event also fires at once when the label or state changes, and when initiateUpdate is called.
	///
	/// The regular collect can also count collects towards a bonus: every
	/// NUM_OF_COLLECT_REQUIRED_FOR_BONUS-th collect is the bonus one. In multiplier mode that collect
	/// pays COLLECT_COMPONENT_BONUS_MULTIPLIER times the amount and the count starts again by itself;
	/// otherwise the stage shows the bonus screen with the prize at getCurrentProgressiveWinIndex and
	/// resets the count. The count and the prize index are kept on the device.
	/// </summary>
	public class CollectComponent : MonoBehaviour
	{
		public const string COLLECT_LABEL = "COLLECT";

		private const string PROGRESSION_KEY = "collectProgression";
		private const string PROGRESSIVE_WIN_INDEX_KEY = "collectProgressiveWinIndex";

		public event Action<string, bool> onCollectChange;

		private eCollectComponentType m_ComponentType = eCollectComponentType.REGULAR_COLLECT;
		private DateTime m_NextCollectDate = DateTime.Now;
		private string m_LastLabel;
		private bool m_LastCanCollect;

		public void setComponentType(eCollectComponentType componentType)
		{
			m_ComponentType = componentType;
		}

		public void setNextCollectDate(DateTime nextCollectDate)
		{
			m_NextCollectDate = nextCollectDate;
			LogManager.sharedManager.Log(m_ComponentType + " timer set: next collect at " + nextCollectDate.ToString("yyyy-MM-dd HH:mm:ss"));
			initiateUpdate();
		}

		public bool canCollect()
		{
			return DateTime.Now >= m_NextCollectDate;
		}

		/// <summary>
		/// Hours from one collect to the next, from GameConfig: collectHoursDuration for the regular
		/// collect, collectCoinStoreHoursDuration for the coin store one.
		/// </summary>
		public float getInitialBonusHoursInterval()
		{
			if (m_ComponentType == eCollectComponentType.COIN_STORE_COLLECT)
			{
				return GameConfig.data.collectCoinStoreHoursDuration;
			}
			return GameConfig.data.collectHoursDuration;
		}

		/// <summary>
		/// Called when the bonus is taken: counts the collect towards the progressive bonus and
		/// returns the time of the next one, one interval from now.
		/// </summary>
		public DateTime makeNextCollectDate()
		{
			if (isProgressive())
			{
				setNewCollectProgression();
			}
			return DateTime.Now.AddHours(getInitialBonusHoursInterval());
		}

		/// <summary>
		/// AppHourlyCollectValue at level 1, rising by AppHourlyCollectRiseValue each level; for
		/// example 500 and 20 give 680 at level 10. The collect that completes a progressive count
		/// in multiplier mode pays the multiplied amount.
		/// </summary>
		public int getCollectBonus(int level)
		{
			int bonus = GameConfig.data.AppHourlyCollectValue + GameConfig.data.AppHourlyCollectRiseValue * Mathf.Max(0, level - 1);
			if (isProgressive() && GameConfig.data.COLLECT_COMPONENT_BONUS_IS_MULTIPLIER && nextProgression() == GameConfig.data.NUM_OF_COLLECT_REQUIRED_FOR_BONUS)
			{
				bonus = (int)(bonus * GameConfig.data.COLLECT_COMPONENT_BONUS_MULTIPLIER);
			}
			return bonus;
		}

		/// <summary>
		/// Collects counted so far towards the bonus, 0 to NUM_OF_COLLECT_REQUIRED_FOR_BONUS.
		/// </summary>
		public int getCollectProgression()
		{
			return PlayerPreferencesWriter.GetInt(PROGRESSION_KEY);
		}

		/// <summary>
		/// Counts one more collect. A count that had completed starts again from 1, so in
		/// multiplier mode (where nothing resets it) the bonus comes back every
		/// NUM_OF_COLLECT_REQUIRED_FOR_BONUS collects. Completing the count draws the prize index.
		/// </summary>
		public void setNewCollectProgression()
		{
			int progression = nextProgression();
			PlayerPreferencesWriter.SetInt(PROGRESSION_KEY, progression);
			if (progression == GameConfig.data.NUM_OF_COLLECT_REQUIRED_FOR_BONUS)
			{
				PlayerPreferencesWriter.SetInt(PROGRESSIVE_WIN_INDEX_KEY, UnityEngine.Random.Range(0, GameConfig.data.numberOfPacks));
			}
			PlayerPreferencesWriter.Save();
		}

		public void resetProgressiveCollect()
		{
			PlayerPreferencesWriter.SetInt(PROGRESSION_KEY, 0);
			PlayerPreferencesWriter.Save();
		}

		/// <summary>
		/// The prize drawn when the count last completed, 0 to numberOfPacks - 1.
		/// </summary>
		public int getCurrentProgressiveWinIndex
		{
			get { return PlayerPreferencesWriter.GetInt(PROGRESSIVE_WIN_INDEX_KEY); }
		}

		/// <summary>
		/// Raises onCollectChange now with the current label and state, changed or not.
		/// </summary>
		public void initiateUpdate()
		{
			m_LastCanCollect = canCollect();
			m_LastLabel = makeLabel(m_LastCanCollect);
			if (onCollectChange != null)
			{
				onCollectChange(m_LastLabel, m_LastCanCollect);
			}
		}

		void Update()
		{
			bool collectable = canCollect();
			string label = makeLabel(collectable);
			if (collectable != m_LastCanCollect || label != m_LastLabel || (int)Time.time != (int)(Time.time - Time.deltaTime))
			{
				initiateUpdate();
			}
		}

		private bool isProgressive()
		{
			return m_ComponentType == eCollectComponentType.REGULAR_COLLECT && GameConfig.data.HAS_COLLECT_COMPONENT_BONUS;
		}

		private int nextProgression()
		{
			int progression = getCollectProgression();
			if (progression >= GameConfig.data.NUM_OF_COLLECT_REQUIRED_FOR_BONUS)
			{
				progression = 0;
			}
			return progression + 1;
		}

		/// <summary>
		/// Whole seconds left, rounded up, so the label reads 00:00:01 until the bonus is ready;
		/// hours are not folded into days (36 hours read 36:00:00).
		/// </summary>
		private string makeLabel(bool collectable)
		{
			if (collectable)
			{
				return COLLECT_LABEL;
			}
			TimeSpan left = m_NextCollectDate - DateTime.Now;
			long seconds = (long)Math.Ceiling(left.TotalSeconds);
			return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, (seconds / 60) % 60, seconds % 60);
		}
	}
}
