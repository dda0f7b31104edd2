/*
 * Wraps one fixed-option score generator chosen by bonus type and forwards score generation,
 * result data, report parameters and reset to it. Only Roullette and FortuneFrenzy are handled, so
 * the constructor must receive one of them for the wrapped generator to be set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class FixedOptionBonusScoreGenerator
    {
        public static readonly int MAX_SCORE_MULTIPLYIER = 625;
        public static readonly int MIN_SCORE_MULTIPLYIER = 75;
        /// <summary>
        /// Public, so callers can replace the wrapped generator, and every forwarding method uses
        /// whatever it holds at call time.
        /// </summary>
        public AbstractFixedOptionScoreGenerator m_ScoreGenerator;

        public FixedOptionBonusScoreGenerator(FixedOptionBonusType bonusType)
        {
            switch (bonusType)
            {
                case FixedOptionBonusType.Roullette:
                {
                    m_ScoreGenerator = new RoulletteScoreGenerator();
                    break;
                }
                case FixedOptionBonusType.FortuneFrenzy:
                {
                    m_ScoreGenerator = new FortuneFrenzyBonusScoreGenerator();
                    break;
                }
            }
        }

        public int GenerateBonusScore()
        {
            return m_ScoreGenerator.GenerateBonusScore();
        }

        public IBonusResultData getBonusResultData()
        {
            return m_ScoreGenerator.getBonusResultData();
        }

        public Dictionary<string, string> getBonusReportParameters()
        {
            return m_ScoreGenerator.getBonusReportParameters();
        }

        public void Reset()
        {
            m_ScoreGenerator.Reset();
        }
    }
}
