/*
 * Plays the respin result screen. Create wires the button to close the Screen component and call
 * on_close, then runs three tween stages. First the middle plate shrinks from 3x while fading in
 * and the side plates slide in. Next the win text and frame fade in while the reward counts up
 * with coins. Finally the button appears and pulses indefinitely. m_CurrentTweens holds the
 * running stage so a background tap can complete it early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia

{
  public class DoubleDragonRespinEndScreen : MonoBehaviour
  {
    [SerializeField]
    private GameObject m_RewardTextObject;
    /// <summary>
    /// Resolved in Awake; the rewardText setter writes through it, so Awake must run before any
    /// set.
    /// </summary>
    private ITextComponent m_Text;
    [SerializeField]
    private tk2dSprite m_MiddlePlateSprite;
    [SerializeField]
    private tk2dSprite m_LeftPlateSprite;
    [SerializeField]
    private tk2dSprite m_RightPlateSprite;
    [SerializeField]
    private tk2dSprite m_FrameSprite;
    [SerializeField]
    private tk2dSprite m_WinTextSprite;
    [SerializeField]
    private tk2dSprite m_Button;
    [SerializeField]
    private tk2dUIItem m_BgButton;

    [SerializeField]
    [Space(10)]
    private AudioClip m_Metal1Sound;
    [SerializeField]
    private AudioClip m_Metal2Sound;
    [SerializeField]
    private AudioClip m_Metal3Sound;
    [SerializeField]
    private AudioClip m_OpenSound;
    [SerializeField]
    private AudioClip m_CoinsSound;
    [SerializeField]
    private AudioClip m_BtnAppearSound;

    [Space(10)]
    [SerializeField]
    private ParticleSystem m_ParticleCoins;

    private Color m_TransperentColor = new Color(1f, 1f, 1f, 0f);

    private GoTweenFlow m_CurrentTweens;
    private long m_RewardText;

    /// <summary>
    /// The click handler is added on every call, so calling Create twice makes one click close and
    /// call back twice.
    /// </summary>
    public void Create(long win, Action on_close)
    {

      m_Button.GetComponent<tk2dUIItem>().OnClick += () => {
        GetComponent<Screen>().Close();
        on_close();
      };

      StartCoroutine(entryAnimationRoutine(win));
    }

    /// <summary>
    /// The reward tween drives this property by its name "rewardText", so each intermediate long
    /// value is formatted into the text as the count rises.
    /// </summary>
    public long rewardText
    {
      get { return m_RewardText; }
      set {
        m_Text.text = Tools.getNumericFormatString(value);
        m_RewardText = value;
      }
    }

    private void Awake()
    {
      m_Text = m_RewardTextObject.GetComponent<ITextComponent>();

      // Completing the flow lets the awaiting coroutine move to the next stage, so repeated taps
      // skip the sequence stage by stage; with no flow stored, a tap does nothing.
      m_BgButton.GetComponent<tk2dUIItem>().OnClick += () => {
        if(m_CurrentTweens != null)
        {
          m_CurrentTweens.complete();
        }
      };
    }

    private void Start()
    {
    }

    private IEnumerator waitRoutine(float seconds)
    {
      yield return new WaitForSeconds(seconds);
    }

    /// <summary>
    /// Plays the coin effect every 0.1 s until the accumulated time reaches duration; for 2 s that
    /// is about 20 plays.
    /// </summary>
    private IEnumerator coinSoundRoutine(float duration)
    {
      float time = 0.0f;

      while(time < duration)
      {
        SoundManager.sharedManager().playEffect(m_CoinsSound);

        time += 0.1f;
        yield return new WaitForSeconds(0.1f);
      }
    }

    private IEnumerator entryAnimationRoutine(long win)
    {
      // Cleared so a tap during the opening 0.5 s wait has nothing to complete.
      m_CurrentTweens = null;

      m_Button.gameObject.SetActive(false);
      m_RewardTextObject.gameObject.SetActive(false);
      m_MiddlePlateSprite.gameObject.SetActive(false);
      m_LeftPlateSprite.gameObject.SetActive(false);
      m_RightPlateSprite.gameObject.SetActive(false);
      m_FrameSprite.gameObject.SetActive(false);
      m_WinTextSprite.gameObject.SetActive(false);

      SoundManager.sharedManager().playEffect(m_OpenSound);

      yield return new WaitForSeconds(0.5f);

      GoTweenConfig w_color_config =new GoTweenConfig().addTweenProperty(new ColorTweenProperty("color", Color.white,false));

      m_CurrentTweens = new GoTweenFlow();

      m_CurrentTweens.insert(0f,
        new GoTween(m_MiddlePlateSprite, 0.5f, w_color_config, t => {})
      );

      // Targets are captured before the start values below are applied: localPositionTo reads the
      // plates' authored positions. The plates are then pushed 700 units out and the middle plate
      // set to 3x and transparent, so each tween returns to the authored layout.
      GoTween plate_scale_tween = m_MiddlePlateSprite.transform.scaleTo(0.5f,1.0f);
      plate_scale_tween.setOnCompleteHandler(
        t => {
          SoundManager.sharedManager().playEffect(m_Metal1Sound);
        });

      m_MiddlePlateSprite.gameObject.SetActive(true);
      m_LeftPlateSprite.gameObject.SetActive(true);
      m_RightPlateSprite.gameObject.SetActive(true);

      plate_scale_tween.easeType = GoEaseType.SineOut;
      m_CurrentTweens.insert(0f,plate_scale_tween);

      GoTween left_sprite_tween = m_LeftPlateSprite.transform.localPositionTo(
        0.5f,
        m_LeftPlateSprite.transform.localPosition
      );

      left_sprite_tween.easeType = GoEaseType.SineOut;

      left_sprite_tween.setOnCompleteHandler(
        t => {
          SoundManager.sharedManager().playEffect(m_Metal2Sound);
        });

      // Timeline: middle plate 0 to 0.5 s, left plate 0.5 to 1 s, right plate 1 to 1.5 s, each
      // with its own metal sound on completion.
      m_CurrentTweens.insert(0.5f,left_sprite_tween);

      GoTween right_sprite_tween = m_RightPlateSprite.transform.localPositionTo(
        0.5f,
        m_RightPlateSprite.transform.localPosition
      );

      right_sprite_tween.setOnCompleteHandler(
        t => {
          SoundManager.sharedManager().playEffect(m_Metal3Sound);
        });

      right_sprite_tween.easeType = GoEaseType.SineOut;

      m_CurrentTweens.insert(1f,right_sprite_tween);

      m_MiddlePlateSprite.transform.localScale = new Vector3(3.0f,3.0f,1.0f);
      m_MiddlePlateSprite.color = m_TransperentColor;

      m_LeftPlateSprite.transform.localPosition -= new Vector3(700.0f,0.0f);
      m_RightPlateSprite.transform.localPosition +=  new Vector3(700.0f,0.0f);

      m_CurrentTweens.play();

      yield return StartCoroutine(m_CurrentTweens.waitForCompletion());

      m_WinTextSprite.gameObject.SetActive(true);
      m_FrameSprite.gameObject.SetActive(true);

      m_FrameSprite.color = m_TransperentColor;
      m_WinTextSprite.color = m_TransperentColor;

      m_RewardTextObject.gameObject.SetActive(true);

      m_CurrentTweens = new GoTweenFlow();

      // The win text fades through both its material colour (0.5 s) and its sprite colour (1 s);
      // the frame fades from 0.5 s to 1.5 s.
      m_CurrentTweens.insert(0f, m_WinTextSprite.GetComponent<Renderer>().material.colorTo(0.5f,Color.white, "_Color"));
      m_CurrentTweens.insert(0.5f,
        new GoTween(m_FrameSprite,1f,w_color_config,t => {})
      );
      m_CurrentTweens.insert(0f,
        new GoTween(m_WinTextSprite,1f,w_color_config,t => {})
      );

      float reward_duration = 2f;

      GoTweenConfig reward_tween_config = new GoTweenConfig();
      reward_tween_config.addTweenProperty(new LongTweenProperty("rewardText",win,false) );

      GoTween reward_tween = new GoTween(
        this,
        reward_duration,
        reward_tween_config,
        tween => {
          // On completion the counter is assigned win directly, so the displayed value ends on the
          // exact amount.
          rewardText = win;
        });

      m_CurrentTweens.insert(0f, reward_tween);
      m_CurrentTweens.play();

      m_ParticleCoins.Play();

      // Not awaited and not part of the flow, so the coin sounds run their full 2 s even if a tap
      // completes the tweens sooner.
      StartCoroutine(coinSoundRoutine(reward_duration));

      yield return StartCoroutine(m_CurrentTweens.waitForCompletion());
      m_ParticleCoins.Stop();

      SoundManager.sharedManager().playEffect(m_BtnAppearSound);

      m_Button.color = m_TransperentColor;
      m_Button.gameObject.SetActive(true);

      m_CurrentTweens = new GoTweenFlow();

      m_CurrentTweens.insert(0f,new GoTween(m_Button,0.5f,w_color_config,t => {}));

      GoTween btn_scale_tween = m_Button.transform.scaleTo(0.5f,1.0f);

      btn_scale_tween.easeType = GoEaseType.BackOut;

      m_CurrentTweens.insert(0f, btn_scale_tween);

      // Same scale-down-from-3x entrance as the middle plate, with a BackOut overshoot.
      m_Button.transform.localScale = new Vector3(3.0f,3.0f,1.0f);
      m_CurrentTweens.play();

      yield return StartCoroutine(m_CurrentTweens.waitForCompletion());

      GoTweenConfig btn_config = new GoTweenConfig();
      // An iteration count of -1 with PingPong loops the scale between 1 and 1.2 indefinitely;
      // this tween is never stored in m_CurrentTweens, so a background tap cannot stop it.
      btn_config.iterations = -1;
      btn_config.easeType = GoEaseType.Linear;
      btn_config.loopType = GoLoopType.PingPong;
      btn_config.scale(new Vector3(1.2f,1.2f,1f));

      btn_scale_tween = Go.to(m_Button.transform, 1f, btn_config);
      m_CurrentTweens = null;
    }
  }
}
