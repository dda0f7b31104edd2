/*
 * Counts a score label up from zero. playTween tweens the score property from 0 to its current
 * value over duration, and every set reformats the text.
 */
using UnityEngine;

namespace MelriRia
{
	public class ScreenScoreCountUpAnimaton : MonoBehaviour
	{
		[SerializeField]
		GameObject m_TextObject;

		ITextComponent m_Text;

		long m_Score;

		public long score
		{
			get
			{
				return m_Score;
			}
			set
			{
				m_Score = value;
				m_Text.text = Tools.getNumericFormatString(m_Score);
			}
		}

		public float duration;

		void Awake()
		{
			m_Text = m_TextObject.GetComponent<ITextComponent>();
		}

		public void playTween()
		{
			// Existing tweens on this object are killed first, so a restart does not compete with
			// a running count.
			Go.killAllTweensWithTarget (this);
			Go.from(this,
			        duration,
			        new GoTweenConfig()
			        .addTweenProperty( new LongTweenProperty("score", 0, false ) )
			        .onBegin((AbstractGoTween t) => { m_TextObject.SetActive(true);} ) ) ;
		}
	}
}
