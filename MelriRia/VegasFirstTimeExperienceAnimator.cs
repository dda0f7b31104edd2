/*
 * Runs a one-time guided tour of the machine screen by fading tooltips in and out beside its
 * controls. SetupAnimator shows the spin tooltip and hooks the spin, max-bet and bet-up events.
 * The main chain runs spin, level, bet, coin store and then lobby; each step is the onComplete of
 * the one before and usually starts after a one-second coroutine wait. A tooltip moves the tour on
 * when it is clicked, when spin is pressed, or, for bet and store, when those controls are used.
 * The max-bet tooltip is a one-time side branch, and closing the lobby tooltip unhooks the events
 * and calls the caller's callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class VegasFirstTimeExperienceAnimator : MonoBehaviour, IMachineFirstTimeExperienceAnimator
    {
        [SerializeField] tk2dUIItem m_SpinToolTip;
        [SerializeField] tk2dUIItem m_CoinStoreToolTip;
        [SerializeField] tk2dUIItem m_BetToolTip;
        [SerializeField] tk2dUIItem m_LevelToolTip;
        [SerializeField] tk2dUIItem m_LobbyToolTip;
        [SerializeField] tk2dUIItem m_MaxBetToolTip;

        /// <summary>
        /// The tooltip that the next spin press closes. It is null before setup and after the tour
        /// ends, and onSpinClicked does nothing while it is null.
        /// </summary>
        tk2dUIItem m_CurrentToolTip;
        /// <summary>
        /// Cleared while the store step waits for the max-bet tooltip, so showLobbyToolTip returns
        /// without queuing anything during that wait.
        /// </summary>
        bool m_ShouldShowLobbyToolTip = true;
        MachineGUI m_MachineGUI;
        /// <summary>
        /// Lets the max-bet tooltip be offered at most once, whether max-bet or bet-up triggered
        /// it.
        /// </summary>
        bool m_MaxBetClicked;
        /// <summary>
        /// Set when the max-bet tooltip finishes fading in; spin and bet presses close it only
        /// after that.
        /// </summary>
        bool m_MaxBetFadedIn;

        /// <summary>
        /// Each flag turns true when its tooltip's fade-in completes. onSpinClicked chains to the
        /// next step from these tooltips only once the flag is set.
        /// </summary>
        bool m_CanCloseLevelToolTip;
        bool m_CanCloseLobbyToolTip;
        bool m_CanCloseCoinStoreToolTip;
        bool m_CanCloseBetToolTip;

        private Action m_OnComplete;

        /// <summary>
        /// Hides every tooltip, so the isActiveAndEnabled guard in showToolTip lets each one be
        /// shown the first time.
        /// </summary>
        private void Awake()
        {
            m_SpinToolTip.gameObject.SetActive(false);
            m_CoinStoreToolTip.gameObject.SetActive(false);
            m_BetToolTip.gameObject.SetActive(false);
            m_LevelToolTip.gameObject.SetActive(false);
            m_LobbyToolTip.gameObject.SetActive(false);
            m_MaxBetToolTip.gameObject.SetActive(false);
        }

        public void SetupAnimator(MachineGUI machineGUI, string machineTag, Action onComplete)
        {
            m_MachineGUI = machineGUI;
            m_MachineGUI.spinButton.UIButton.OnClick += onSpinClicked;
            m_MachineGUI.reelsSpinButton.OnClick += onSpinClicked;
            showSpinToolTip();
            m_MachineGUI.maxBetToggleButton.OnClick += OnMaxBetPreesed;
            m_MachineGUI.onBetUpPressed += OnBetUpPreesed;
            m_OnComplete = onComplete;
        }

        private void OnMaxBetPreesed()
        {
            if (m_MaxBetClicked)
            {
                return;
            }
            m_MaxBetClicked = true;
            showMaxBetToolTip();
        }

        /// <summary>
        /// Bet-up counts as reaching the maximum only while the max-bet toggle component is
        /// disabled; otherwise the press is ignored here.
        /// </summary>
        private void OnBetUpPreesed()
        {
            if (m_MaxBetClicked)
            {
                return;
            }
            if (!m_MachineGUI.maxBetToggleButton.enabled)
            {
                m_MaxBetClicked = true;
                showMaxBetToolTip();
            }
        }

        /// <summary>
        /// Disabling the item makes isActiveAndEnabled false at once, and the other methods test
        /// that, while the sprite fades out and is deactivated when the fade ends. onComplete runs
        /// right away rather than after the fade, so the next step's own delay spaces the tooltips.
        /// </summary>
        private void onToolTipClicked(tk2dUIItem UIItem, Action onComplete)
        {
            if (UIItem == null)
            {
                return;
            }

            UIItem.enabled = false;
            var fadeAnimation = UIItem.gameObject.GetComponent<SpriteRenderer>().Fade(0.5f, 0f);
            fadeAnimation.setOnCompleteHandler(t => UIItem.gameObject.SetActive(false));
            Go.addTween(fadeAnimation);
            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>
        /// An item that is already visible is left alone. Otherwise it starts fully transparent and
        /// fades in, and it is placed at the target's world position plus offset, for example
        /// spinButton's position plus (-150, 120, -1) for the spin tooltip. onFadeIn runs when the
        /// fade-in ends, and it is what sets the CanClose flags.
        /// </summary>
        private void showToolTip(tk2dUIItem UIItem, Vector3 relativeItemPos, Vector3 offset, Action onComplete, Action onFadeIn = null)
        {
            if (UIItem.isActiveAndEnabled)
            {
                return;
            }
            UIItem.gameObject.SetActive(true);
            var sprite = UIItem.gameObject.GetComponent<SpriteRenderer>();
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
            var fadeAnimation = sprite.Fade(0.5f, 1f);
            fadeAnimation.setOnCompleteHandler(t =>
            {
                if (onFadeIn != null)
                {
                    onFadeIn();
                }
            });
            Go.addTween(fadeAnimation);
            // Each show adds a new click handler that captures this call's onComplete.
            UIItem.OnClickUIItem += ui => onToolTipClicked(ui, onComplete);
            UIItem.transform.position = relativeItemPos + offset;
        }

        /// <summary>
        /// Closes the current tooltip on a spin press and picks the next step. The spin tooltip
        /// always chains to the level step; the others chain only once their CanClose flag is set.
        /// A faded-in max-bet tooltip is closed as well.
        /// </summary>
        private void onSpinClicked()
        {
            if (m_CurrentToolTip == null)
            {
                return;
            }

            Action onComplete = null;
            if (m_CurrentToolTip == m_SpinToolTip)
            {
                onComplete = showLevelToolTip;
            }
            else if (m_CurrentToolTip == m_CoinStoreToolTip)
            {
                if (m_CanCloseCoinStoreToolTip)
                {
                    onComplete = showLobbyToolTip;
                }
            }
            else if (m_CurrentToolTip == m_BetToolTip)
            {
                if (m_CanCloseBetToolTip)
                {
                    onComplete = showStoreToolTip;
                }
                
            }
            else if (m_CurrentToolTip == m_LevelToolTip)
            {
                if (m_CanCloseLevelToolTip)
                {
                    onComplete = showBetToolTip;
                }
                
            }
            else if (m_CurrentToolTip == m_LobbyToolTip)
            {
                if (m_CanCloseLobbyToolTip)
                {
                    onComplete = onFirstTimeExperienceComplete;
                }
            }
            onToolTipClicked(m_CurrentToolTip, onComplete);
            if (m_MaxBetToolTip.isActiveAndEnabled && m_MaxBetFadedIn)
            {
                onToolTipClicked(m_MaxBetToolTip, null);
            }
        }

        private void showSpinToolTip()
        {
            m_CurrentToolTip = m_SpinToolTip;
            showToolTip(m_SpinToolTip, m_MachineGUI.spinButton.transform.position, new Vector3(-150, 120, -1), showLevelToolTip);
        }

        /// <summary>
        /// If the spin tooltip is still up, it is closed and the max-bet tooltip takes its place;
        /// four seconds later the max-bet tooltip closes and the tour resumes at the level step.
        /// Otherwise the max-bet tooltip shows alongside the current step, bet presses are hooked
        /// to close it, and the trailing check in showToolTipCoroutine closes it after four
        /// seconds.
        /// </summary>
        private void showMaxBetToolTip()
        {
            if(m_SpinToolTip.isActiveAndEnabled)
            {
                onToolTipClicked(m_SpinToolTip, () =>
                    {
                        showToolTip(m_MaxBetToolTip, m_MachineGUI.maxBetToggleButton.transform.position, new Vector3(-30, 105, -1), null, () => m_MaxBetFadedIn = true);
                        StartCoroutine(showToolTipCoroutine(4f, () =>
                            {
                                if (m_MaxBetToolTip.isActiveAndEnabled)
                                {
                                    onToolTipClicked(m_MaxBetToolTip, null);
                                }
                                showLevelToolTip();
                            }));
                    });

            }
            else
            {
                m_MachineGUI.onBetUpPressed += onBetPressed;
                m_MachineGUI.onBetDownPressed += onBetPressed;
                showToolTip(m_MaxBetToolTip, m_MachineGUI.maxBetToggleButton.transform.position, new Vector3(-30, 105, -1), null, () => m_MaxBetFadedIn = true);
                StartCoroutine(showToolTipCoroutine(4f, null));
            }
        }

        /// <summary>
        /// After one second, shows the level tooltip beside the level label. Either way of closing
        /// it leads to the bet step.
        /// </summary>
        private void showLevelToolTip()
        {
            StartCoroutine(showToolTipCoroutine(1f, () =>
                {
                    m_CurrentToolTip = m_LevelToolTip;
                    showToolTip(m_LevelToolTip, m_MachineGUI.levelLabelObject.transform.position, new Vector3(45, -73, -1), showBetToolTip, () => m_CanCloseLevelToolTip = true);
                }));
        }

        /// <summary>
        /// The bet presses are unhooked first, so they can no longer close tooltips from this
        /// point. If the max-bet tooltip is still visible, the store tooltip waits five seconds
        /// with the lobby step blocked, then the max-bet tooltip is closed. Otherwise the wait is
        /// one second.
        /// </summary>
        private void showStoreToolTip()
        {
            m_MachineGUI.onBetUpPressed -= onBetPressed;
            m_MachineGUI.onBetDownPressed -= onBetPressed;
            m_CurrentToolTip = m_CoinStoreToolTip;
            if (m_MaxBetToolTip.isActiveAndEnabled)
            {
                m_ShouldShowLobbyToolTip = false;
                StartCoroutine(showToolTipCoroutine(5f, () =>
                    {
                        if (m_MaxBetToolTip.isActiveAndEnabled)
                        {
                            onToolTipClicked(m_MaxBetToolTip, null);
                        }
                        m_ShouldShowLobbyToolTip = true;
                        showToolTip(m_CoinStoreToolTip, m_MachineGUI.openStoreButton.transform.position, new Vector3(0, -92, -1), showLobbyToolTip, () => m_CanCloseCoinStoreToolTip = true);
                        // Pressing the store button also closes the tooltip and moves on to the
                        // lobby step. showLobbyToolTip unhooks it.
                        m_MachineGUI.openStoreButton.OnClick += onCoinStorePressed;
                    }));
            }
            else
            {
                StartCoroutine(showToolTipCoroutine(1f, () =>
                {
                    showToolTip(m_CoinStoreToolTip, m_MachineGUI.openStoreButton.transform.position, new Vector3(0, -92, -1), showLobbyToolTip, () => m_CanCloseCoinStoreToolTip = true);
                    m_MachineGUI.openStoreButton.OnClick += onCoinStorePressed;
                }));
            }
        }

        /// <summary>
        /// Shared delay helper. After duration seconds it runs onComplete, then closes the max-bet
        /// tooltip if it is still showing, so every delayed step also ends that side tooltip.
        /// </summary>
        private IEnumerator showToolTipCoroutine(float duration, Action onComplete)
        {
            yield return new WaitForSeconds(duration);
            if (onComplete != null)
            {
                onComplete();
            }
            if (m_MaxBetToolTip.isActiveAndEnabled)
            {
                onToolTipClicked(m_MaxBetToolTip, null);
            }
        }

        /// <summary>
        /// After one second, shows the bet tooltip above the total-bet label and hooks bet up and
        /// bet down, so changing the bet also closes it.
        /// </summary>
        private void showBetToolTip()
        {
            StartCoroutine(showToolTipCoroutine(1f, () =>
                {
                    m_CurrentToolTip = m_BetToolTip;
                    showToolTip(m_BetToolTip, m_MachineGUI.totalBetLabelObject.transform.position, new Vector3(0, 85, -1), showStoreToolTip, () => m_CanCloseBetToolTip = true);
                    m_MachineGUI.onBetUpPressed += onBetPressed;
                    m_MachineGUI.onBetDownPressed += onBetPressed;
                }));
        }

        /// <summary>
        /// Does nothing while the five-second wait in showStoreToolTip is pending. Otherwise, after
        /// one second it unhooks the store button and shows the lobby tooltip, whose closing ends
        /// the tour.
        /// </summary>
        private void showLobbyToolTip()
        {
            if (!m_ShouldShowLobbyToolTip)
            {
                return;
            }
            StartCoroutine(showToolTipCoroutine(1f, () =>
                {
                    m_MachineGUI.openStoreButton.OnClick -= onCoinStorePressed;
                    m_CurrentToolTip = m_LobbyToolTip;
                    showToolTip(m_LobbyToolTip, m_MachineGUI.moreGamesButton.transform.position, new Vector3(210, -70, -1), onFirstTimeExperienceComplete, () => m_CanCloseLobbyToolTip = true);
                }));
        }

        /// <summary>
        /// Clearing m_CurrentToolTip stops further spin presses from acting. Each hook added in
        /// SetupAnimator is removed here.
        /// </summary>
        private void onFirstTimeExperienceComplete()
        {
            m_CurrentToolTip = null;
            m_MachineGUI.spinButton.UIButton.OnClick -= onSpinClicked;
            m_MachineGUI.reelsSpinButton.OnClick -= onSpinClicked;
            m_MachineGUI.maxBetToggleButton.OnClick -= OnMaxBetPreesed;
            m_MachineGUI.onBetUpPressed -= OnBetUpPreesed;
            if (m_OnComplete != null)
            {
                m_OnComplete();
            }
        }

        /// <summary>
        /// A bet up or down press closes the bet tooltip, which moves on to the store step, and
        /// also closes a faded-in max-bet tooltip.
        /// </summary>
        private void onBetPressed()
        {
            if (m_BetToolTip.isActiveAndEnabled)
            {
                onToolTipClicked(m_BetToolTip, showStoreToolTip);
            }
            if (m_MaxBetToolTip.isActiveAndEnabled && m_MaxBetFadedIn)
            {
                onToolTipClicked(m_MaxBetToolTip, null);
            }
        }

        private void onCoinStorePressed()
        {
            onToolTipClicked(m_CoinStoreToolTip, showLobbyToolTip);
        }

    }
}
