/*
 * Toggles an animated satchel open and closed and counts the puzzle pieces collected. Clicks on
 * the bag button and on the screen button both go to onClick, which opens or closes the bag
 * depending on isOpen, unless setIsEnabled turned clicks off. Open and Close play the satchel
 * animation forwards or backwards, show or hide the screen button, and run the caller's callback
 * when the animation completes. AddItem and Reset change the count and refresh the counter text,
 * and the puzzle frame handles piece display.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public class PuzzleBag : MonoBehaviour
    {
        /// <summary>
        /// Only AddItem raises this count, and Reset sets it back to zero; nothing checks it
        /// against the frame's total.
        /// </summary>
        public int currentPieces { get; private set; }

        public static readonly string PUZZLE_BAG_RESOURCE_REQUEST_TAG = "puzzlebag";

        /// <summary>
        /// isOpen changes as soon as the animation starts, not when it completes.
        /// </summary>
        private bool isOpen, isAnimating;

        private Vector3 startPosition;

        public tk2dUIItem bagButton;

        public GameObject frameObject;
        public PuzzleFrame puzzleFrame;
        public GameObject screenButton;

        public AudioClip openBagSound, closeBadSound;

        public GameObject puzzlePiecesLeftTextObject;
        private ITextComponent puzzlePiecesLeftText;

        public AfterEffectAnimation satchelAnimator;

        private bool isEnabled = true;

        public void setIsEnabled(bool isEnabled)
        {
            this.isEnabled = isEnabled;
        }

        void Start()
        {
            this.currentPieces = 0;

            this.startPosition = this.gameObject.transform.position;

            this.bagButton.OnClick += this.onClick;

            // This must run before updatePuzzlePieceLeftText, which writes through this reference.
            this.puzzlePiecesLeftText = (ITextComponent) this.puzzlePiecesLeftTextObject.GetComponent(typeof (ITextComponent));

            this.updatePuzzlePieceLeftText();

            tk2dUIItem screenButtonComponent = this.screenButton.GetComponent<tk2dUIItem>();
            screenButtonComponent.OnClick += this.onClick;

            // The screen button starts hidden and is shown only while the bag is open, so clicking
            // it then closes the bag.
            this.screenButton.SetActive(false);
        }

        public void Open(Action onOpenComplete)
        {
            if (this.isAnimating == false && this.isOpen == false)
            {
                SoundManager.sharedManager().playEffectAndDestroy(this.openBagSound);
                this.screenButton.SetActive(true);
                this.satchelAnimator.PlayBackwards = false;
                this.satchelAnimator.Play();
                // Assigning replaces any earlier handler, so only the latest Open or Close
                // callback runs on completion.
                this.satchelAnimator.OnAnimationComplete = () =>
                {
                    if (onOpenComplete != null)
                    {
                        onOpenComplete();
                    }
                };
                this.isOpen = true;
            }
        }

        public void ShowCompleteExperience(long winAmount, Action onEnd)
        {
            this.puzzleFrame.showCompleteExperience(onEnd, winAmount);
        }

        public Vector3 getPuzzleItemPosition(string itemID)
        {
            return this.puzzleFrame.getPuzzleItemPositon(itemID);
        }

        private void updatePuzzlePieceLeftText()
        {
            // For example, 3 pieces out of 12 gives a larger gold "3" followed by "/12".
            this.puzzlePiecesLeftText.text =
                string.Format(
                    "<size=25><color=#FFCC00>{0}</color></size>/{1}",
                    this.currentPieces,
                    this.puzzleFrame.getTotalNumberOfPieces()
                );
        }

        public void Reset()
        {
            this.currentPieces = 0;
            this.puzzleFrame.Reset();
            this.updatePuzzlePieceLeftText();
        }

        public GameObject AddItem(string itemID)
        {
            // The count goes up on every call, even when the same itemID is added twice.
            ++this.currentPieces;
            GameObject puzzlePiece = this.puzzleFrame.ShowItem(itemID);

            this.updatePuzzlePieceLeftText();

            return puzzlePiece;
        }

        public void Close(Action onCloseComplete)
        {
            if (this.isOpen && this.isAnimating == false)
            {
                SoundManager.sharedManager().playEffectAndDestroy(this.closeBadSound);

                this.satchelAnimator.PlayBackwards = true;
                this.satchelAnimator.Play();
                this.screenButton.SetActive(false);
                this.satchelAnimator.OnAnimationComplete = () =>
                {
                    if (onCloseComplete != null)
                    {
                        onCloseComplete();
                    }
                };
                this.isOpen = false;
            }
        }

        void onClick()
        {
            // Disabling blocks only clicks; Open and Close still work when called directly.
            if (this.isEnabled == false)
            {
                return;
            }

            if (this.isOpen)
            {
                this.Close(null);
            }
            else
            {
                this.Open(null);
            }
        }
    }
}
