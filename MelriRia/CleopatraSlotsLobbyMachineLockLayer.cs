/*
 * Lock overlay for a lobby machine that explains why it is locked, can show a timed-unlock
 * countdown and sets a requirement label. init must run before Show, because Show tweens the
 * stored theme sprite and restores the color init captured. Show fades in two tooltip texts while
 * graying the sprite, then after two seconds fades them out and restores the color. The
 * m_IsAnimated flag makes repeated calls do nothing until that flow completes.
 * SetTimedUnlockIndication creates the indication prefab on first use, updates its countdown text,
 * and destroys it when deactivated.
 */
using UnityEngine;
using TMPro;

namespace MelriRia
{
	public class CleopatraSlotsLobbyMachineLockLayer : MonoBehaviour
	{
		public TextMeshPro textComponent;
		public ePandaLockType lockType = ePandaLockType.LEVEL;

		[SerializeField]
		TextMeshPro m_lockedToolTipText;

		[SerializeField]
		TextMeshPro m_lockedToolTipTextNumber;

		tk2dSprite m_ThemeSprite;

		private GoTweenFlow tweenFlow;

		/// <summary>
		/// True while the Show flow runs; its completion handler clears it.
		/// </summary>
		private bool m_IsAnimated = false;

		Color m_OriginalSpriteColor;

		GameObject m_ActiveTimedUnlockIndication;

		void Awake()
		{
			// The tooltip text starts fully transparent so the Show fades begin from zero alpha.
			m_lockedToolTipText.color = new Color(m_lockedToolTipText.color.r, m_lockedToolTipText.color.g, m_lockedToolTipText.color.b, 0);
			m_lockedToolTipTextNumber.color = new Color(m_lockedToolTipText.color.r, m_lockedToolTipText.color.g, m_lockedToolTipText.color.b, 0);
		}

		public void init(tk2dSprite m_themeSprite) 
		{
			m_ThemeSprite = m_themeSprite;
			// Copies the sprite's color so the light-up tween in Show can return to it after
			// graying.
			m_OriginalSpriteColor = new Color(m_themeSprite.color.r, m_themeSprite.color.g, m_themeSprite.color.b, m_themeSprite.color.a);
		}

		public void Show(StageRequirements RequirementsForStage)
		{
			if (!m_IsAnimated)
			{
				// Lock is not currently animating.

				m_IsAnimated = true;

				string lockedToolTipString = getLockedToolTipString(RequirementsForStage);
				string lockedToolTipStringValue = getLockedToolTipStringValue(RequirementsForStage);

				// Activate
				m_lockedToolTipText.gameObject.SetActive(true);
				m_lockedToolTipTextNumber.gameObject.SetActive(true);

				// Set the strings
				m_lockedToolTipText.text = lockedToolTipString;
				// Lets a localized font component react to the new text, if one is attached.
				if (m_lockedToolTipText.GetComponent<LocalisedTextMeshProFont>())
				{
					m_lockedToolTipText.GetComponent<LocalisedTextMeshProFont>().handleTextChange();
				}
				m_lockedToolTipTextNumber.text = lockedToolTipStringValue;

				tweenFlow = new GoTweenFlow();

				Go.to(m_ThemeSprite, 0.7f, new GoTweenConfig().colorProp("color",Color.gray));
				GoTween lockDarkenTween = new GoTween(m_ThemeSprite, 0.7f, new GoTweenConfig().colorProp("color",Color.gray) );
				GoTween toolTipFadeTween = m_lockedToolTipText.Fade(0.7f, 1.0f);
				GoTween toolTipFadeTweenNumber = m_lockedToolTipTextNumber.Fade(0.7f, 1.0f);
			
				GoTween lockLightUpTween = new GoTween(m_ThemeSprite, 0.5f, new GoTweenConfig().colorProp("color",m_OriginalSpriteColor));
				GoTween toolTipFadeTweenOut = m_lockedToolTipText.Fade(0.5f, 0.0f);
				GoTween toolTipFadeTweenOutNumber = m_lockedToolTipTextNumber.Fade(0.5f, 0.0f);

				// Setup tweens
				tweenFlow.insert(0.0f, lockDarkenTween);
				tweenFlow.insert(0.0f, toolTipFadeTween);
				tweenFlow.insert(0.0f, toolTipFadeTweenNumber);
				// The fade-outs and color restore start at 2s, so the tooltip is fully shown from
				// 0.7s to 2s and the flow ends at 2.5s.
				tweenFlow.insert(2.0f, lockLightUpTween);
				tweenFlow.insert(2.0f, toolTipFadeTweenOut);
				tweenFlow.insert(2.0f, toolTipFadeTweenOutNumber);

				// Clearing the flag lets the next Show run; the texts are deactivated only if
				// still active in the hierarchy.
				tweenFlow.setOnCompleteHandler(t => { 
					m_IsAnimated = false;
					if (m_lockedToolTipText.gameObject.activeInHierarchy)
					{
						m_lockedToolTipText.gameObject.SetActive(false);
						m_lockedToolTipTextNumber.gameObject.SetActive(false);
					}
				});

				tweenFlow.play();
			}
		}

		public void SetTimedUnlockIndication(bool active, int timeLeft = 0) 
		{
			if (active) 
			{
				if( m_ActiveTimedUnlockIndication == null) 
				{
					// Created once and reused; parented under this layer's parent while keeping
					// its local transform values.
					GameObject indicationPrefab = ResourceManager.sharedManager.LoadPrefab("TimedUnlockIndication");
					m_ActiveTimedUnlockIndication = Instantiate(indicationPrefab) as GameObject;
					m_ActiveTimedUnlockIndication.transform.SetParent(transform.parent, false);
				}

				// Example: timeLeft 90061 is 1 day, 1 hour, 1 minute, 1 second, so the day sprite
				// and "1 Day" label show and the time reads 1:01:01.
				System.TimeSpan timeLeftSpan = System.TimeSpan.FromSeconds (timeLeft);

				string timeText = string.Empty;

				if ((timeLeftSpan.Days) >= 1) 
				{
					m_ActiveTimedUnlockIndication.transform.Find("sprite").gameObject.SetActive(false);

					m_ActiveTimedUnlockIndication.transform.Find("sprite_days").gameObject.SetActive(true);

					/// Show the number of days left label
					m_ActiveTimedUnlockIndication.transform.Find("days").gameObject.SetActive(true);

					/// Set the Number of Days left
					m_ActiveTimedUnlockIndication.transform.Find("days").GetComponent<ITextComponent>().text = (timeLeftSpan.Days) + ((timeLeftSpan.Days) != 1 ? " Days" : " Day");

				} 
				else 
				{
					m_ActiveTimedUnlockIndication.transform.Find("sprite").gameObject.SetActive(true);

					m_ActiveTimedUnlockIndication.transform.Find("sprite_days").gameObject.SetActive(false);

					/// Hide the number of days left label
					m_ActiveTimedUnlockIndication.transform.Find("days").gameObject.SetActive(false);
				}

				// Hours exclude whole days and are not zero-padded, while minutes and seconds are
				// padded to two digits: 3h 5m 7s gives 3:05:07.
				timeText = string.Format("{0}:{1}:{2}", timeLeftSpan.Hours, timeLeftSpan.Minutes >= 10 ? timeLeftSpan.Minutes.ToString () : "0" + timeLeftSpan.Minutes, timeLeftSpan.Seconds >= 10 ? timeLeftSpan.Seconds.ToString () : "0" + timeLeftSpan.Seconds);
				m_ActiveTimedUnlockIndication.transform.Find("time").GetComponent<ITextComponent>().text = timeText;
			} 
			else 
			{
				// Unity reports destroyed objects as equal to null, so a later activation in
				// another frame builds a fresh indication.
				Destroy(m_ActiveTimedUnlockIndication);
			}
		}

		/// <summary>
		/// Balance is checked after level, so when both are set the balance text wins; with neither
		/// set the result is empty.
		/// </summary>
		private string getLockedToolTipString(StageRequirements RequirementsForStage)
		{
			string result = string.Empty;

			if (RequirementsForStage.requiredLevel > 0)
			{
				result = "UNLOCKS AT LEVEL";
			}
			
			if (RequirementsForStage.requiredBalance > 0)
			{
				result = "UNLOCKS AT BALANCE OF";
			}

			return result;
		}
		/// <summary>
		/// Uses the same checks in the same order as getLockedToolTipString, so the value always
		/// matches the label's requirement.
		/// </summary>
		private string getLockedToolTipStringValue(StageRequirements RequirementsForStage)
		{
			string result = string.Empty;

			if ( RequirementsForStage.requiredLevel > 0 )
			{
				result = RequirementsForStage.requiredLevel.ToString();
			}
			
			if (RequirementsForStage.requiredBalance > 0)
			{
				result = Tools.getNumericFormatString(RequirementsForStage.requiredBalance);
			}

			return result;
		}

		/// <summary>
		/// Only the LEVEL and BALANCE lock types write the text; other types, or a missing text
		/// component, leave it unchanged.
		/// </summary>
		public void SetLockLayer(string requirement)
		{
			switch (lockType)
			{
				case ePandaLockType.LEVEL:
				case ePandaLockType.BALANCE:
					if (textComponent != null)
					{
						textComponent.text = requirement;
					}
				
					break;
			}
		}

		/// <summary>
		/// Destroys the Show flow if one was created, so its tweens stop with this object.
		/// </summary>
		void OnDestroy()
		{
			if (tweenFlow != null)
			{
				tweenFlow.destroy();
			}
		}
	}
}
