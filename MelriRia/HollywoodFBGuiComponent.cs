/*
 * Facebook panel that switches between connected and not-connected views and shows the user's name
 * and picture. Create supplies the log-in callback, which a click runs only when the user is not
 * logged in. UpdateState uses the cached Facebook details, fetching them first if none are cached.
 * It shows a reward ribbon only for players who are disconnected and have never connected.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class HollywoodFBGuiComponent : MonoBehaviour 
	{
		[SerializeField]
		private GameObject m_ConnectedStateObj;
		[SerializeField]
		private GameObject m_NotConnectedStateObj;
		[SerializeField]
		private GameObject m_UserNameTextObj;
		private ITextComponent m_UserNameText;
		private ITextComponent m_RewardText;
		[SerializeField]
		private Renderer m_UserPicture = null;
		[SerializeField]
		private tk2dUIItem m_LogInBtn = null;
		[SerializeField]
		private GameObject m_FBRewardRibbon = null;
		
		private System.Action m_OnRequestLogIn;

		public void Create(System.Action requestLogIn)
		{
			m_OnRequestLogIn = requestLogIn;
		}

		/// <summary>
		/// The click handler is hooked here, so Create must run before the first click made while
		/// logged out.
		/// </summary>
		private void Awake()
		{
			m_UserNameText = m_UserNameTextObj.GetComponent<ITextComponent>();
			m_LogInBtn.OnClick += onClick;
		}

		private void onClick()
		{
			if (!FacebookManager.instance.isLoggedIn()) 
			{
				m_OnRequestLogIn();
			}
		}

		private void setUserDetails(string name, string imgUrl)
		{
			// this != null is Unity's check for a destroyed component, since the panel may be gone
			// when a late callback arrives.
			if (m_UserNameText != null && this != null)
			{
				m_UserNameText.text = name;
			}
			object sender = new object();
			
			// Loads the cached profile picture URL and puts the texture into the material's
			// _ScrollTex slot; the failure callback does nothing.
			CachingManager.instance.LoadImageFromCacheOrWeb(FacebookManager.instance.cachedFaceBookDetails.profilePicUrl, sender,
			                                                (_tex, _sender) => 
			                                                {
				if(m_UserPicture != null && this != null)
				{
					m_UserPicture.material.SetTexture("_ScrollTex", _tex);
				}
			}, 
			                                                (_obj) => 
			                                                {
			});
			
		}
		
		public void UpdateState(bool connected, Player player)
		{
			if (connected)
			{ //check if the FBdata was already fetched or get it
				// Without cached details, the name and picture are set only once the fetch's
				// callback runs.
				if (FacebookManager.instance.cachedFaceBookDetails == null)
				{
					FacebookManager.instance.getFacebookDetails(player, (_data) =>
					{
						setUserDetails(FacebookManager.instance.cachedFaceBookDetails.fullName,FacebookManager.instance.cachedFaceBookDetails.profilePicUrl);
					});
				}
				else
				{
					setUserDetails(FacebookManager.instance.cachedFaceBookDetails.fullName,FacebookManager.instance.cachedFaceBookDetails.profilePicUrl);
				}
			}
			
			// Example: disconnected and never connected shows the ribbon, but a player who
			// connected before and is now disconnected sees none.
			bool shouldDisplayRibbon = connected == false && !player.didConnectToFB ();
			
			m_ConnectedStateObj.SetActive(connected);
			m_FBRewardRibbon.SetActive(shouldDisplayRibbon);
			m_NotConnectedStateObj.SetActive ( !connected );
		}

	}
}
