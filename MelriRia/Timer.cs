using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A countdown that lives on its owner's GameObject: after StartTimer it counts leftTime down
	/// every frame, calls OnSecondUpdate each time a whole second has passed and OnFinish once when
	/// the time runs out. leftTime may be corrected while it runs (a server poll).
	/// </summary>
	public class Timer : MonoBehaviour
	{
		public Action<Timer> OnSecondUpdate;
		public Action<Timer> OnFinish;

		private float m_LeftTime;
		private float m_SecondCounter;
		private bool m_IsRunning;

		public static Timer Create(MonoBehaviour owner)
		{
			return owner.gameObject.AddComponent<Timer>();
		}

		/// <summary>
		/// Seconds left; never below 0.
		/// </summary>
		public float leftTime
		{
			get { return m_LeftTime; }
			set { m_LeftTime = Mathf.Max(0f, value); }
		}

		public void StartTimer(float seconds)
		{
			leftTime = seconds;
			m_SecondCounter = 0f;
			m_IsRunning = true;
		}

		void Update()
		{
			if (!m_IsRunning)
			{
				return;
			}

			float delta = Time.deltaTime;
			m_LeftTime = Mathf.Max(0f, m_LeftTime - delta);
			m_SecondCounter += delta;

			if (m_LeftTime <= 0f)
			{
				// Finished: the last tick and the finish are reported once.
				m_IsRunning = false;
				if (OnSecondUpdate != null)
				{
					OnSecondUpdate(this);
				}
				if (OnFinish != null)
				{
					OnFinish(this);
				}
				return;
			}

			if (m_SecondCounter >= 1f)
			{
				m_SecondCounter -= Mathf.Floor(m_SecondCounter);
				if (OnSecondUpdate != null)
				{
					OnSecondUpdate(this);
				}
			}
		}

		/// <summary>
		/// The time left as hours:minutes:seconds, e.g. "01:05:09".
		/// </summary>
		public override string ToString()
		{
			int totalSeconds = Mathf.CeilToInt(m_LeftTime);
			int hours = totalSeconds / 3600;
			int minutes = (totalSeconds % 3600) / 60;
			int seconds = totalSeconds % 60;
			return hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
		}
	}
}
