/*
 * Passes progressive jackpot status and amount updates to one of three items, each read from an
 * assigned GameObject as an IProgressiveJackpotItem. A jackpot type is matched against each item's
 * own JackpotType rather than through a fixed mapping. A type that no item carries is logged as an
 * error and nothing else happens.
 */
using UnityEngine;
using TMPro;
using MelriRia;

namespace MelriRia
{
    public class ProgressiveJackpotsGUI : MonoBehaviour
    {
        public GameObject m_BronzeDragonGameObject;
        public GameObject m_SilverDragonGameObject;
        public GameObject m_GoldDragonGameObject;
        

        IProgressiveJackpotItem m_BronzeDragon;
        IProgressiveJackpotItem m_SilverDragon;
        IProgressiveJackpotItem m_GoldDragon;

        void Awake()
        {
            // All three GameObjects must carry an IProgressiveJackpotItem, because
            // getItemByJacpotType reads JackpotType from each item without a null check.
            m_BronzeDragon = (IProgressiveJackpotItem)m_BronzeDragonGameObject.GetComponent(typeof(IProgressiveJackpotItem));
            m_SilverDragon = (IProgressiveJackpotItem)m_SilverDragonGameObject.GetComponent(typeof(IProgressiveJackpotItem));
            m_GoldDragon = (IProgressiveJackpotItem)m_GoldDragonGameObject.GetComponent(typeof(IProgressiveJackpotItem));
        }

        public void setProgressiveJackpotStatus(eJackpotType jackpotType, bool status)
        {
            IProgressiveJackpotItem progressivejackpotItem = getItemByJacpotType(jackpotType);

            if (progressivejackpotItem != null)
            {
                progressivejackpotItem.SetJackpotQualifiedStatus(status);
            }
            else
            {
                // An unmatched type only logs, so the caller gets no signal back.
                LogManager.sharedManager.LogError("Couldn't find Progressive jackpot of type "+jackpotType);
            }
        }

        public void setProgressiveJackpotAmount(eJackpotType jackpotType, long amount)
        {
            IProgressiveJackpotItem progressivejackpotItem = getItemByJacpotType(jackpotType);

            if (progressivejackpotItem != null)
            {
                progressivejackpotItem.SetJackpotAmount(amount);
            }
            else
            {
                LogManager.sharedManager.LogError("Couldn't find Progressive jackpot of type " + jackpotType);
            }
        }

        private IProgressiveJackpotItem getItemByJacpotType(eJackpotType jackpotType)
        {
            // Items are checked bronze, then silver, then gold. If two items share a type, the
            // first one checked wins.
            if (jackpotType == m_BronzeDragon.JackpotType)
            {
                return m_BronzeDragon;
            }
            if (jackpotType == m_SilverDragon.JackpotType)
            {
                return m_SilverDragon;
            }
            if (jackpotType == m_GoldDragon.JackpotType)
            {
                return m_GoldDragon;
            }

            return null;
        }
    }
}
