/*
 * Drives one card sprite in the video poker UI. Clicks become hold toggles or double-up picks,
 * which are reported to registered listeners as this card's m_index, and setters switch the hold,
 * win, lose and glow overlays. flipCard builds a chain that turns the card edge-on, swaps the art
 * through flipCardNoAnimation at the midpoint, then turns it back, and returns that chain without
 * calling play on it. Awake caches the sprite and button that nearly every other method uses, so
 * it must run first.
 */
using UnityEngine;
using System;
using System.Collections;

namespace MelriRia
{
    public class VideoPokerCardController : MonoBehaviour
    {
        public GameObject       m_holdLabel;
        private bool            m_isHold                = false;
        public GameObject       m_winLabel;
        public GameObject       m_loseLabel;
        public GameObject       m_glow;
        private tk2dSprite      m_sprite;
        public int              m_index;
        private System.Action<int>   m_NotifyHold;
        private System.Action<int>   m_NotifyDoubleUp;
        /// <summary>
        /// While false, clicks skip the hold path and setHold ignores calls, leaving m_isHold and
        /// the hold label unchanged.
        /// </summary>
        private bool            m_isHoldAvailible       = false;
        private tk2dUIItem      m_button;
        public  bool            m_isPayTable;
        private bool            m_isFade;
        private bool            m_isDoubleUp            = false;

        public AudioClip    m_flipCardSound;
        private GoTween     m_yRotationBegin;
        private GoTween     m_yRotationEnd;
        private GoTween     m_fadeTween;

        private bool        m_flipEnable            = true;

        private void Awake()
        {
            m_holdLabel.SetActive(false);
            m_winLabel.SetActive(false);
            m_loseLabel.SetActive(false);
            m_glow.SetActive(false);

            m_sprite = GetComponent<tk2dSprite>();
            m_button = this.gameObject.GetComponent<tk2dUIItem>();
            m_button.OnClick += onClick;
        }
        
        
        private void OnDestroy()
        {
            m_button.OnClick -= onClick;
        }
        
        public void Fade(float duration, float alpha)
        {
            // The button stays disabled for the whole fade and is re-enabled only by the
            // completion handler, so taps during the fade are ignored.
            m_button.enabled = false;
            m_fadeTween = m_sprite.Fade(duration, alpha);
            m_fadeTween.setOnCompleteHandler(Tween => 
                                             {
                m_button.enabled = true;
            });
            
            Go.addTween(m_fadeTween);
        }

        private void onClick()
        {
            // Outside double-up, a click notifies hold listeners with m_index first and then
            // toggles the hold; in double-up mode the hold path is skipped entirely.
            if(!m_isDoubleUp && m_isHoldAvailible)
            {
                m_NotifyHold(m_index);
                setHold(!m_isHold);
            }

            // Double-up picks go only to listeners; with none registered the click does nothing.
            if(m_isDoubleUp && m_NotifyDoubleUp != null)
            {
                m_NotifyDoubleUp(m_index);
            }
        }

        public void setIsPayTable(bool isPayTable)
        {
            // Pay-table cards are made non-clickable; m_isPayTable, which flipCard reads for the
            // sound rule, is not changed here.
            m_button.enabled = !isPayTable;
        }

        public void registerToNotifyHold(System.Action<int> func)
        {
            m_NotifyHold += func;
        }

        public void registerToNotifyDoubleUp(System.Action<int> func)
        {
            m_NotifyDoubleUp += func;
        }

        public void unregisterToNotifyHold(System.Action<int> func)
        {
            m_NotifyHold -= func;
        }

        public void unregisterToNotifyDoubleUp(System.Action<int> func)
        {
            m_NotifyDoubleUp -= func;
        }

        public void setCanHold(bool canHold)
        {
            // Re-enables the button whatever canHold is, so this also undoes an earlier
            // setIsPayTable(true).
            m_button.enabled = true;
            m_isHoldAvailible = canHold;

        }

        public void setGlow(bool isGlow)
        {
            m_glow.SetActive(isGlow);

        }

        public void setLose(bool isLost)
        {
            m_loseLabel.SetActive(isLost);
        }

        public void setHold(bool toHold)
        {
            // Calls made after setCanHold(false) are ignored, so a caller clearing hold labels
            // must do it before turning hold off.
            if(m_isHoldAvailible)
            {
                m_holdLabel.SetActive(toHold);
                m_isHold = toHold;
            }
        }

        public void setDoubleUp(bool isDoubleUp)
        {
            m_isDoubleUp = isDoubleUp;
        }

        public void setWin(bool win)
        {
            m_winLabel.SetActive(win);
        }

        public void flipCardNoAnimation(VideoPokerCard card)
        {
            string cardValue;
            string suffix;

            // TWO to TEN use the enum's integer as rank text; other values use the enum name, so
            // ACE of HEARTS becomes ace_hearts after ToLower.
            if(card.Value >= eCardValue.TWO && card.Value <= eCardValue.TEN)
            {
                cardValue = ((int)card.Value).ToString();
                suffix = string.Empty;
            }
            else
            {
                // The wild two reuses rank 2 with a suffix, giving for example 2_spades_wild.
                if(card.Value == eCardValue.TWO_WILD)
                {
                    cardValue = "2";
                    suffix = "_WILD";
                }
                else
                {
                    cardValue = card.Value.ToString();
                    suffix = string.Empty;
                }
            }

            string spriteName;
            // NONE shows the card back; this name is not lowercased, unlike the face names.
            if(card.Value == eCardValue.NONE)
            {
                spriteName = "Card_cover";
            }
            else
            {
                spriteName = (cardValue + "_" + card.Suit.ToString() + suffix).ToLower();
            }

            m_sprite.SetSprite(spriteName);
        }

        public GoTweenChain flipCard(VideoPokerCard card)
        {
            return flipCard(card, true);
        }

        public GoTweenChain flipCard(VideoPokerCard card, bool playSound)
        {
            // Alpha is forced back to 1 so a card that was faded earlier is fully visible when
            // revealed.
            m_sprite.color = new Color(m_sprite.color.r, m_sprite.color.g, m_sprite.color.b, 1f);
            m_isFade = false;
            // Each half of the turn takes 0.1 s, so a full flip lasts about 0.2 s.
            float duration = 0.1f;

            Quaternion xRotation = Quaternion.Euler(m_sprite.transform.rotation.x, 90f, m_sprite.transform.rotation.z);
            
            // create card rotate tween
            m_yRotationBegin = this.gameObject.transform.rotationTo(duration, xRotation, false);
            // The flip sound needs an assigned clip and playSound; pay-table cards play it only
            // when showing a real card, not NONE.
            m_yRotationBegin.setOnInitHandler(Tween =>
                {
                    if(m_flipCardSound != null)
                    {
                        if(playSound)
                        {
                            if(!m_isPayTable || (m_isPayTable && card.Value != eCardValue.NONE))
                            {
                                SoundManager.sharedManager().playEffectAndDestroy(m_flipCardSound);
                            }
                        }
                    }
                });
            
            // The art is swapped when the first half ends, with the card edge-on at 90 degrees, so
            // the change is hidden.
            m_yRotationBegin.setOnCompleteHandler(Tween =>
                {
                    flipCardNoAnimation(card);
                });

            Quaternion yRotation = Quaternion.Euler(this.gameObject.transform.rotation.x, 0f, this.gameObject.transform.rotation.z);
            // The second half brings the Y rotation back to 0, showing the new face.
            m_yRotationEnd = this.gameObject.transform.rotationTo(duration, yRotation, false);

            GoTweenChain chain = new GoTweenChain();
            chain.append(m_yRotationBegin);
            chain.append(m_yRotationEnd);
            return chain;
        }

        public void cancelAlpha()
        {
            // Stops every tween targeting the sprite, such as a running Fade, then restores full
            // opacity at once.
            Go.killAllTweensWithTarget(m_sprite);
            m_sprite.color = new Color(m_sprite.color.r, m_sprite.color.g, m_sprite.color.b, 1.0f);
        }

        private IEnumerator play()
        {
            while(true)
            {
                yield return new WaitForSeconds(1f);
                flipCard(new VideoPokerCard(eCardsSuit.CLUBS, eCardValue.ACE));

                yield return new WaitForSeconds(1f);
                flipCard(new VideoPokerCard(eCardsSuit.DIAMONDS, eCardValue.THREE));
        
                yield return new WaitForSeconds(1f);
                flipCard(new VideoPokerCard(eCardsSuit.SPADES, eCardValue.ACE));
             
                yield return new WaitForSeconds(1f);
                flipCard(new VideoPokerCard(eCardsSuit.HEARTS, eCardValue.ACE));

            }
        }

        private void Update()
        {
        
        }
    }
}
