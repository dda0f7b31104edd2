using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen a machine opens (ChallengeDisplayer, prefab "ChallengeWinScreen") when its trail
	/// challenge is won: the challenge's title, the stars of the milestones reached, the coins the
	/// winning step paid and the challenge's leaderboard. The close button goes on playing
	/// (onClose), the exit button leaves the machine (onCloseExit); once machine play is locked
	/// only the exit is left.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class ChallengeWinScreen : MonoBehaviour, IChallengeWinScreen
	{
		public TMPro.TextMeshPro titleText;
		public TMPro.TextMeshPro rewardText;
		public GameObject[] stars = new GameObject[0];
		public tk2dUIItem closeButton;
		public tk2dUIItem exitButton;
		public PandaTrailLeaderBoard leaderBoard;

		public Action onBalanceRefresh { get; set; }

		private int m_Accumulated;
		private Action m_OnClose;
		private Action m_OnCloseExit;
		private bool m_IsClosing;

		void Start()
		{
			if (closeButton != null)
			{
				closeButton.OnClick += () => close(m_OnClose);
			}
			exitButton.OnClick += () => close(m_OnCloseExit);
		}

		/// <summary>
		/// Without a win (a challenge already complete when the machine opened) the score the
		/// machine was opened with is shown and no coins.
		/// </summary>
		public void Create(ChallengeWin win, ChallengeConstructorData data, Action onClose, Action onCloseExit)
		{
			m_OnClose = onClose;
			m_OnCloseExit = onCloseExit;
			m_Accumulated = win != null ? win.accumulated : data.accumulated;

			if (titleText != null)
			{
				titleText.text = data.title;
			}
			if (rewardText != null)
			{
				rewardText.text = Tools.getNumericFormatString(win != null ? win.reward : 0);
			}
			int reached = Array.FindAll(data.targetMilestones, milestone => m_Accumulated >= milestone.target).Length;
			for (int i = 0; i < stars.Length; i++)
			{
				stars[i].SetActive(i < reached);
			}
		}

		public void lockMachinePlay()
		{
			if (closeButton != null)
			{
				closeButton.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// The leaderboard ranks the player's friends on this challenge by the score reached; it
		/// reads the challenge as the trail keeps it.
		/// </summary>
		public void setupLeaderboardForWinScreen(ChallengeConstructorData m_ChallengeConstructorData, Player m_player, Action onFBConnect)
		{
			if (leaderBoard == null)
			{
				return;
			}
			PandaTrailChallengesData challenge = new PandaTrailChallengesData
			{
				id = m_ChallengeConstructorData.id,
				title = m_ChallengeConstructorData.title,
				type = m_ChallengeConstructorData.type,
				lobbyTag = m_ChallengeConstructorData.lobbyTag,
				rewardPerTarget = Array.ConvertAll(m_ChallengeConstructorData.targetMilestones,
					milestone => new PandaTrailChallengesData.TargetReward { target = milestone.target, rewardFactor = milestone.reward }),
			};
			challenge.dataPack.accumulated = m_Accumulated;
			leaderBoard.setupLeaderBoard(challenge, m_player, onFBConnect);
		}

		void close(Action after)
		{
			if (m_IsClosing)
			{
				return;
			}
			m_IsClosing = true;
			if (onBalanceRefresh != null)
			{
				onBalanceRefresh();
			}
			GetComponent<Screen>().Close(() =>
			{
				if (after != null)
				{
					after();
				}
			});
		}
	}
}
