/*
 * Drives the dragon presentation for a respin feature on the first reel. runFirstRunOfExperience
 * loads a blue or red dragon prefab according to the win's respin symbol and attaches it, together
 * with a lightning frame, to reel 0. It then flashes a white panel while hiding that reel's
 * symbols, shows a spins-left popup and starts the dragon's win animation. SetMachineSettings and
 * setReelSystemForFrame have to run first, because the first run reads the background, resource
 * tag and reel system they store. m_RespinEnded and m_DragonWinPlaying are shared by all
 * coroutines: the end-of-experience methods set m_RespinEnded, and getAnimationForEvent uses both
 * flags to pick a win routine or skip.
 */
namespace MelriRia
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;

  public class DoubleDragonRespinAnimator : MonoBehaviour, IRespinAnimator, IAnimatedSymbol
  {
    public Transform getTransform
    {
      get { return transform; }
    }

    private MachineSettings m_MachineSettings;

    /// <summary>
    /// Only z differs: 4.2 front, 4.3 frame, 4.4 in frame, 4.7 on reel, so moving the dragon from
    /// front to any other value puts it on the other side of the frame's depth.
    /// </summary>
    public static readonly Vector3 FRAME_POSITION = new Vector3(0.0f, 0.0f, 4.3f);
    public static readonly Vector3 DRAGON_POSITION_ON_REEL = new Vector3(0.0f, 0.0f, 4.7f);
    public static readonly Vector3 DRAGON_POSITION_IN_FRAME = new Vector3(0.0f, 0.0f, 4.4f);
    public static readonly Vector3 DRAGON_POSITION_FRONT = new Vector3(0.0f, 0.0f, 4.2f);

    private ReelSystem m_ReelSystem;

    [SerializeField]
    private UnityEngine.GameObject m_SingleLightningPrefab;
    [SerializeField]
    private UnityEngine.GameObject m_BigFrameLightningPrefab;
    [SerializeField]
    private UnityEngine.GameObject m_SmallFrameLightningPrefab;
    [SerializeField]
    private GameObject m_RespinPopupPrefab;
    [SerializeField]
    private GameObject m_WhitePanelPrefab;

    [Space(10)]
    [SerializeField]
    private AudioClip m_RespinAwardSound;
    [SerializeField]
    private AudioClip m_RedDragonSound;
    [SerializeField]
    private AudioClip m_BlueDragonSound;
    [SerializeField]
    private AudioClip m_LightningShootSound;
    [SerializeField]
    private AudioClip m_EventSpinSound;


    [Space(10)]
    [SerializeField]
    private DoubleDragonRespinEndScreen m_RespinEndScreen;

    private GameObject m_DragonObject = null;
    private GameObject m_DragonFrame = null;
    private bool m_RespinEnded = false;
    private bool m_IsCurrentlyBlueDragon = false;
    private bool m_IsFirstRespinSpin = false;
    private GameObject m_MachineBackground = null;
    private long m_PendingReward;
    private bool m_DragonWinPlaying;
    /// <summary>
    /// Filled from MACHINE_TAG in SetMachineSettings and passed to ResourceManager when the dragon
    /// prefab is loaded; it stays empty if that call never happens.
    /// </summary>
    private string resourceRequestTag = string.Empty;

    public void Reset()
    {
    }

    public AnimatedSymbolFactory.AnimatedSymbolType animationType
    {
      get { return AnimatedSymbolFactory.AnimatedSymbolType.DOUBLE_DRAGON_RESPIN; }
    }

    /// <summary>
    /// StopAllCoroutines can halt a win routine mid-clip, which would leave m_DragonWinPlaying
    /// true, so it is cleared here to let the next event start a new animation.
    /// </summary>
    public void OnSpinStart()
    {
      StopAllCoroutines();
      m_DragonWinPlaying = false;
      if(m_DragonObject != null)
      {
        m_DragonObject.transform.localPosition = DRAGON_POSITION_ON_REEL;
      }
    }

    /// <summary>
    /// Sets m_RespinEnded so later events run dragonWinRoutine, sends the dragon back to reel depth
    /// and removes the frame; onCompletion is never invoked here, whereas runEndExperienceAnimation
    /// invokes it.
    /// </summary>
    public IEnumerator runEndOfExperienceFromStickyExperience(
      List<GameObject> stickyAnimationsForRespin,
      GameObject[][] symbolsToUseAsWinAnimations,
      Action onCompletion,
      long winAmount,
      List<GameObject> additionalStickyPrefabs)
    {
      SoundManager.sharedManager().stopSpinSound(2f);
      m_RespinEnded = true;
      if (m_DragonObject != null)
      {
        m_DragonObject.transform.localPosition = DRAGON_POSITION_ON_REEL;
      }

      if (m_DragonFrame != null)
      {
        Destroy(m_DragonFrame);
      }
      yield break;
    }

    public IEnumerator delayBeforeGivingBackControl(
      List<RespinSideExperienceSymbolData> symbolsSideExperienceData,
      Action onCompletion)
    {
      onCompletion.Invoke();
      yield break;
    }

    /// <summary>
    /// Same cleanup as the sticky variant, then calls onCompletion synchronously, so the caller
    /// resumes before this enumerator is even advanced.
    /// </summary>
    public IEnumerator runEndExperienceAnimation(
      List<RespinSideExperienceSymbolData> symbolsSideExperienceData,
      Action onCompletion)
    {
      m_RespinEnded = true;
      if(m_DragonObject != null)
      {
        m_DragonObject.transform.localPosition = DRAGON_POSITION_ON_REEL;
      }

      if(m_DragonFrame != null)
      {
        Destroy(m_DragonFrame);
      }

      onCompletion.Invoke();
      yield break;
    }

    public IEnumerator runFirstRunOfExperience(RespinSideExperienceWin win, Action onCompletion, int spinsLeftForExperience)
    {
      m_RespinEnded = false;
      m_IsFirstRespinSpin = true;
      // Only the exact string "NORMAL_1_RESPIN" selects the blue dragon and its sound; any other
      // symbol, including null, gives the red one.
      m_IsCurrentlyBlueDragon = win.resultData.respinSymbol == "NORMAL_1_RESPIN";

      SoundManager.sharedManager().stopSpinSound();
      SoundManager.sharedManager().changeBackgroundMusic(m_EventSpinSound);
      SoundManager.sharedManager().playSpinSound();

      SoundManager.sharedManager().playEffect(m_LightningShootSound);

      // The frame and dragon are briefly active, but dragonEntryRoutine deactivates both
      // synchronously on its first lines, since StartCoroutine runs up to the first yield, so they
      // never render before the flash.
      m_DragonFrame = Instantiate(m_BigFrameLightningPrefab);

      GameObject dragonPrefab = ResourceManager.sharedManager.LoadPrefab(
        m_IsCurrentlyBlueDragon ? "DD_BigBlueDragon" : "DD_BigRedDragon",
        resourceRequestTag);


      m_DragonObject = Instantiate(dragonPrefab);
      m_ReelSystem.reelsList[0].addReelObject(m_DragonObject);
      m_ReelSystem.reelsList[0].addReelObject(m_DragonFrame);
      m_DragonObject.transform.localPosition = DRAGON_POSITION_IN_FRAME;
      m_DragonFrame.transform.localPosition = FRAME_POSITION;

      yield return StartCoroutine(dragonEntryRoutine(win));

      SoundManager.sharedManager().playEffect(m_RespinAwardSound);

      // SHOW CONGRATS PUP
      GameObject popup_object = Instantiate(m_RespinPopupPrefab);
      popup_object.transform.parent = transform;

      popup_object.GetComponent<RespinPopup>().numOfSpinsLeft = spinsLeftForExperience;

      // m_MachineBackground comes from SetMachineSettings, which must have run before this point.
      GoTween shake = m_MachineBackground.transform.shake(2f, new Vector3(10f, 10f, 0f), GoShakeType.Position);

      yield return StartCoroutine(popup_object.GetComponent<RespinPopup>().runFirstSpinAnimation());
      Destroy(popup_object, 1f);

      // Started without waiting, so the dragon clip overlaps the final one-second wait and may
      // still be playing when onCompletion runs.
      StartCoroutine(dragonWinRoutineRespin());

      yield return new WaitForSeconds(1.0f);
      onCompletion();
    }

    public void showWinPopUpIfNeeded(Action onCompletion)
    {
      onCompletion();
    }

    public void setReelSystemForFrame(ReelSystem reelSystem)
    {
      m_ReelSystem = reelSystem;
    }

    /// <summary>
    /// Each call creates a new popup, sets the count before its animation reads it, and destroys it
    /// one second after the animation finishes; runRespinsLeftPopup follows the same pattern.
    /// </summary>
    public IEnumerator animateLastRespin(int spinsLeftForExperience)
    {
      // SHOW CONGRATS PUP
      GameObject popup_object = Instantiate(m_RespinPopupPrefab);
      popup_object.transform.parent = transform;

      popup_object.GetComponent<RespinPopup>().numOfSpinsLeft = spinsLeftForExperience;

      yield return StartCoroutine(popup_object.GetComponent<RespinPopup>().runLastSpinAnimation());
      Destroy(popup_object, 1f);
    }

    public IEnumerator runRespinsLeftPopup(int spinsLeftForExperience)
    {
      // SHOW CONGRATS PUP
      GameObject popup_object = Instantiate(m_RespinPopupPrefab);
      popup_object.transform.parent = transform;

      popup_object.GetComponent<RespinPopup>().numOfSpinsLeft = spinsLeftForExperience;

      yield return StartCoroutine(popup_object.GetComponent<RespinPopup>().runSpinsLeftAnimation());
      Destroy(popup_object, 1f);
    }

    public void SetMachineSettings(MachineSettings _machineSettings, UnityEngine.GameObject machine)
    {
      // Find looks for a child named exactly "Background"; if none exists it returns null and
      // reading gameObject throws.
      m_MachineBackground = machine.transform.Find("Background").gameObject;

      resourceRequestTag = _machineSettings.MACHINE_TAG;
    }
    public void addUnderlyingSymbol(Symbol symbol)
    {
    }

    public void setResourceRequestString(string resourceString)
    {
    }

    public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, bool soundShouldPlay = true)
    {
      yield break;
    }


    /// <summary>
    /// animationEvent and reelIndex are ignored. Any event starts at most one dragon clip:
    /// dragonWinRoutine after the respin ended, dragonWinRoutineRespin during it, or nothing while
    /// one is playing. The routine is started, not awaited, so this enumerator ends at once.
    /// </summary>
    public IEnumerator getAnimationForEvent(SymbolAnimationEvents animationEvent, int reelIndex, bool soundShouldPlay = true)
    {
      {
        if (!m_DragonWinPlaying)
        {
          if (m_RespinEnded)
          {
            StartCoroutine(dragonWinRoutine());
          }
          else
          {
            StartCoroutine(dragonWinRoutineRespin());
          }
        }
      }
      yield break;
    }

    public List<Symbol> underlyingSymbols
    {
      get { return null; }
    }

    public GameObject AnimationGameObject
    {
      get { return null; }
      set { }
    }

    public Action<IAnimatedSymbol> onAnimatedSymbolSplit
    {
      get { return null; }
      set { }
    }

    /// <summary>
    /// Hides dragon and frame, fades a white panel in over 0.5 s, swaps the reel-0 symbols for the
    /// dragon while the screen is white, then fades out over 0.5 s.
    /// </summary>
    private IEnumerator dragonEntryRoutine(RespinSideExperienceWin win)
    {
      m_DragonObject.SetActive(false);
      m_DragonFrame.SetActive(false);

      GameObject flash_object = Instantiate(m_WhitePanelPrefab);
      flash_object.transform.parent = transform;

      // Renderer.material gives this renderer its own material instance, so the fade changes only
      // this panel.
      Material flash_mat = flash_object.GetComponent<Renderer>().material;
      Color transparent_color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
      flash_mat.color = transparent_color;
      var color_tween = flash_mat.colorTo(0.5f, Color.white, "_Color");
      color_tween.easeType = GoEaseType.SineOut;
      Go.addTween(color_tween);
      yield return StartCoroutine(color_tween.waitForCompletion());

      List<Symbol> symbols = m_ReelSystem.reelsList[0].symbolList;
      foreach (Symbol sym in symbols)
      {
        // Each reel-0 symbol registers this component as its animated symbol and is hidden,
        // leaving the dragon as the reel's only visible content.
        sym.setAnimatedSymbol(this);
        sym.gameObject.SetActive(false);
      }
      m_DragonObject.SetActive(true);
      m_DragonFrame.SetActive(true);

      color_tween = flash_mat.colorTo(0.5f, transparent_color, "_Color");
      color_tween.easeType = GoEaseType.SineInOut;
      Go.addTween(color_tween);
      yield return StartCoroutine(color_tween.waitForCompletion());

      if (flash_object != null)
      {
        Destroy(flash_object);
      }
    }

    /// <summary>
    /// Brings the dragon to the front depth, plays the colour-matched roar and polls each frame
    /// until the "Big" clip stops.
    /// </summary>
    private IEnumerator dragonWinRoutineRespin()
    {
      m_DragonWinPlaying = true;
      tk2dSpriteAnimator animator = m_DragonObject.GetComponent<tk2dSpriteAnimator>();
      animator.Play("Big");
      m_DragonObject.transform.localPosition = DRAGON_POSITION_FRONT;

      SoundManager.sharedManager().playEffect(m_IsCurrentlyBlueDragon ? m_BlueDragonSound : m_RedDragonSound);

      while (animator.IsPlaying("Big"))
      {
        yield return null;
      }
      // If this coroutine is stopped before it gets here, m_DragonWinPlaying stays true until
      // OnSpinStart clears it or another win routine finishes.
      if(m_DragonObject != null)
      {
        // The resting depth is chosen when the clip ends, so an end-of-experience call during the
        // clip still sends the dragon to reel depth.
        m_DragonObject.transform.localPosition = m_RespinEnded ? DRAGON_POSITION_ON_REEL : DRAGON_POSITION_IN_FRAME;
        m_DragonWinPlaying = false;
      }
    }

      /// <summary>
      /// Same clip and depth handling as the respin routine, without the dragon sound.
      /// </summary>
      private IEnumerator dragonWinRoutine()
    {
      m_DragonWinPlaying = true;
      tk2dSpriteAnimator animator = m_DragonObject.GetComponent<tk2dSpriteAnimator>();
      animator.Play("Big");
      m_DragonObject.transform.localPosition = DRAGON_POSITION_FRONT;

      while(animator.IsPlaying("Big"))
      {
        yield return null;
      }
      if(m_DragonObject != null)
      {
        m_DragonObject.transform.localPosition = m_RespinEnded ? DRAGON_POSITION_ON_REEL : DRAGON_POSITION_IN_FRAME;
        m_DragonWinPlaying = false;
      }
    }
  }
}
