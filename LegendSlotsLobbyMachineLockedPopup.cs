/*
 * Shows a locked-machine message through an Animator. Show starts a coroutine that fires
 * PopOutTrigger, waits 1.5 seconds, fires PopInTrigger, and then waits until
 * PopInAnimationCompletedEvent sets a flag before calling the caller's close callback.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class LegendSlotsLobbyMachineLockedPopup : MonoBehaviour
{
    [SerializeField] public tk2dTextMesh  _textMesh;

    private Animator _animator;
    private bool     _popInAnimationCompleted;
    private bool     _popOutAnimationCompleted;

    #region Unity Methods

    void Awake()
    {
        // Show drives every step through this Animator, so the popup's GameObject needs one.
        _animator = GetComponent<Animator>();
    }

    void Start ()
    {

    }
    
    void Update ()
    {
    
    }

    #endregion

    #region Public Functions

    public void Show(System.Action onPopupClose)
    {
        StartCoroutine(ShowPopupCoroutine(onPopupClose));
    }

    #endregion

    #region Private Functions

    private IEnumerator ShowPopupCoroutine(System.Action onPopupClose)
    {
        // The flags are reset on each showing, so a completion event left over from an earlier
        // showing can't end this one early.
        _popInAnimationCompleted = false;
        _popOutAnimationCompleted = false;

        PopOut();

        yield return new WaitForSeconds(1.5f);

        PopIn();

        // This checks once per frame, and the callback never runs unless
        // PopInAnimationCompletedEvent is called.
        while (!_popInAnimationCompleted)
            yield return null;

        // Pop In animation completed, execute onPopupClose callback function
        if (onPopupClose != null)
            onPopupClose();
    }        
    
    private void PopIn()
    {
        _animator.SetTrigger("PopInTrigger");
    }

    private void PopOut()
    {
        _animator.SetTrigger("PopOutTrigger");
    }

    #endregion

    public void SetText(string text)
    {
        _textMesh.text = text;
    }

    public void PopInAnimationCompletedEvent()
    {
        _popInAnimationCompleted = true;
    }

    public void PopOutAnimationCompletedEvent()
    {
        _popOutAnimationCompleted = true;
    }
}
