/*
 * Shows one challenge's details on a screen and closes it when its play button is clicked, passing
 * 0 to the action given to Create. Awake resolves the text components and hooks up the button.
 * Create then fills the fields and must run before the button can be clicked.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public class BonanzaTrailChallengeNodeScreen : MonoBehaviour, IChallengeNodeScreen
    {
        public GameObject titleObject = null;
        public GameObject goalTitleObject = null;
        public GameObject infoObject = null;
        public GameObject progressObject = null;
        public GameObject challengeNumberObject = null;
        public tk2dUIItem playButtonObject = null;
        public tk2dSprite machineThemeObject = null;

        private ITextComponent m_Title;
        private ITextComponent m_GoalTitle;
        private ITextComponent m_Info;
        private ITextComponent m_Progress;
        private ITextComponent m_ChallengeNumber;
        private Action<int> m_UserAction = null;
        private Screen m_Screen;

        void Awake ()
        {
            // Each text is optional here and stays null when its object is unassigned.
            m_Title = (titleObject == null) ? null : titleObject.GetComponent<ITextComponent>();
            m_GoalTitle = (goalTitleObject == null) ? null : goalTitleObject.GetComponent<ITextComponent>();
            m_Info = (infoObject == null) ? null : infoObject.GetComponent<ITextComponent>();
            m_Progress = (progressObject == null) ? null : progressObject.GetComponent<ITextComponent>();
            m_ChallengeNumber = (challengeNumberObject == null) ? null : challengeNumberObject.GetComponent<ITextComponent>();

            m_Screen = GetComponent<Screen>();

            playButtonObject.OnClick += OnBottomButtonPress;
        }
        void Start ()
        {
        }
        void Update ()
        {
        }

        private void OnBottomButtonPress ()
        {
            // The action runs before the close is requested.
            m_UserAction(0);
            m_Screen.Close();
        }
        
        public void Create(string title, string goalInfo, string goalTitle, string challengeTitle, int progress, int progressGoal, int rewardType, Action<int> action)
        {
            m_Title.text = title;
            m_GoalTitle.text = challengeTitle;
            // Progress reads as a fraction: 3 and 10 give "3/10".
            m_Progress.text = String.Format("{0}/{1}", progress, progressGoal);
            m_Info.text = goalInfo;
            m_UserAction = action;
        }
    }
}
