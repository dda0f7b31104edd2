/*
 * Animates a downloading indicator made of a text sprite that pulses in scale and a clipped bar
 * sprite whose visible part tracks progress. StartDownloadSequence shows both, resets progress to
 * zero and starts the pulse. FinishDownloadSequence hides them and kills the tweens on the text.
 */
using UnityEngine;

public class LegendSlotsLobbyStageDownloadProgress : MonoBehaviour
{
    private enum ScaleDirection
    {
        ScaleUp,
        ScaleDown
    }
    public tk2dSprite _downloadingTextSprite;
    public tk2dClippedSprite _downloadProgressSprite;

	// Use this for initialization
	void Start ()
    {
        // Hidden until StartDownloadSequence runs.
        SetVisibility(false);  
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// Scales to 1.05, or back to 1.0, over one second. Each tween's completion starts the opposite
    /// one, so the pulse repeats until its tweens are killed.
    /// </summary>
    private void RunTextScaleAnimation(ScaleDirection direction)
    {
        float targetScaleX = (direction == ScaleDirection.ScaleUp) ? 1.05f : 1.0f;
        GoTweenConfig tweenConfig = new GoTweenConfig();

        ScaleTweenProperty scaleTween = new ScaleTweenProperty(new Vector3(targetScaleX, targetScaleX, 1.0f), false);

        tweenConfig.addTweenProperty(scaleTween);
        tweenConfig.setEaseType(GoEaseType.SineInOut);

        GoTween scaleupTween = new GoTween(_downloadingTextSprite.transform, 1.0f, tweenConfig,
                    (tweenx) =>
                    {
                        ScaleDirection nextDir = (direction == ScaleDirection.ScaleUp) ? ScaleDirection.ScaleDown : ScaleDirection.ScaleUp;
                        RunTextScaleAnimation(nextDir);
                    });

        Go.addTween(scaleupTween);
    }

    private void SetVisibility(bool show)
    {
        _downloadingTextSprite.gameObject.SetActive(show);
        _downloadProgressSprite.gameObject.SetActive(show);
    }
    #region public methods
    public void StartDownloadSequence()
    {
        SetVisibility(true);
        SetProgress(0.0f);

        RunTextScaleAnimation(ScaleDirection.ScaleUp);
    }

    public void FinishDownloadSequence()
    {
        SetVisibility(false);
        
        // Kills only tweens that target the text transform. The bar keeps its last clip height
        // until the next StartDownloadSequence resets it to 0.
        Go.killAllTweensWithTarget(_downloadingTextSprite.transform);
    }

    public void SetProgress(float progress)
    {
        // The input is clamped to 0..1 and used as the clip rectangle height, e.g. 1.3 becomes 1
        // and -0.2 becomes 0.
        float clippedProgress = Mathf.Clamp(progress, 0, 1);
        Rect clipRect = _downloadProgressSprite.ClipRect;
        clipRect.height = clippedProgress;
        _downloadProgressSprite.ClipRect = clipRect;
    }

    #endregion
}
