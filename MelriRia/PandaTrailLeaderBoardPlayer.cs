using UnityEngine;

namespace MelriRia
{
	public class PandaTrailLeaderBoardPlayer : MonoBehaviour
	{
		// game objects that hold texts 
		public GameObject m_ScoreGameObject;
		public GameObject m_LeaderBoardPlaceGameObject;
		public GameObject m_NameGameObject;
		
		// stars
		public GameObject[] m_Stars;

		// text components that manage the texts
		public ITextComponent m_Score;
		public ITextComponent m_LeaderBoardPlace;
		public ITextComponent m_Name;

		public tk2dSprite m_indication;
		public Renderer m_profilePicture;

		public Texture m_meAvater;

		private string USER_INDICATION = "leaderboard_indication_user";
		private string ME_INDICATION = "leaderboard_indication_me";
		private string FB_FRIEND_INDICATION = "leaderboard_indication_fb_friend";
		private string ME_TEXT = "ME";

		void Awake()
		{
			// get the text components from the game objects
			m_Score = (ITextComponent)m_ScoreGameObject.GetComponent(typeof(ITextComponent));
			m_LeaderBoardPlace = (ITextComponent)m_LeaderBoardPlaceGameObject.GetComponent(typeof(ITextComponent));
			m_Name = (ITextComponent)m_NameGameObject.GetComponent(typeof(ITextComponent));
			
			// Disable stars
			for (int i=0; i<m_Stars.Length; i++) {
				m_Stars[i].SetActive(false);
			}
		}

		// update the leader board row
		// public methods
		public void SetPlayer(string name, int score, int leaderBoardPlace, bool isMe, bool isFBFriend, int numOfStars)
		{
			// Enable stars from 0- numofstars-1
			for (int i=0; i<m_Stars.Length; i++) {
				// numOfStars must not exceed m_Stars.Length. Stars from numOfStars on are switched
				// off.
				m_Stars[i].SetActive(i < numOfStars);
			}

			m_Score.text = score.ToString();
			m_LeaderBoardPlace.text = leaderBoardPlace.ToString();

			if (isMe) {
				// For the local player, the passed name is ignored.
				m_Name.text = ME_TEXT;
				m_indication.SetSprite(ME_INDICATION);

				if(m_meAvater!=null)
				{
					// Renderer.material gives this renderer its own material copy, so only this
					// row changes.
					m_profilePicture.material.SetTexture("_MainTex", m_meAvater);
				}
				

			}
			else {
				// A plain user gets the user indication.
				if (isFBFriend)
				m_indication.SetSprite(FB_FRIEND_INDICATION);
				else
				m_indication.SetSprite(USER_INDICATION);
				m_Name.text = name;
			}
		}

		public void SetPlayerPicture(Texture profilePicture)
		{
			// A null picture keeps the current texture.
			if (profilePicture != null)
			{
				m_profilePicture.material.SetTexture("_MainTex", profilePicture);
			}
		}
	}	
}
