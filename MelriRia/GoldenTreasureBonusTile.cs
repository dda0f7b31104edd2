/*
 * Controls one pickable tile: its button reports clicks through onTileClick, and the board enables
 * or disables it per row. Three reveal coroutines each show the hole background and then show one
 * of three things: a fading win sprite with a score label that drops into place, a fading
 * multiplier label, or a fading lose sprite. Each yields until its tweens finish.
 */
using System;
using UnityEngine;
using System.Collections;
using TMPro;

namespace MelriRia
{
    public class GoldenTreasureBonusTile : MonoBehaviour
    {
        public Action<GoldenTreasureBonusTile> onTileClick;

        public tk2dUIItem tileButton;

        public GameObject content;
        public GameObject holeBackground;

        public GameObject pointsPrefab;
        public GameObject multiplierPrefab;

        const string winSpriteName = "win";
        const string loseSpriteName = "lose";

         /// <summary>
         /// Tiles start unclickable until the board enables their row.
         /// </summary>
         void Awake()
        {
            tileButton.enabled = false;
            tileButton.OnClick += tileClick;
        }

        void tileClick()
        {
            if (onTileClick != null)
            {
                onTileClick(this);
            }
        }

        public void enableTile()
        {
            tileButton.enabled = true;
        }

        public void disableTile()
        {
            tileButton.enabled = false;
        }

        public IEnumerator showTileWin (int winAmount)
        {
            holeBackground.SetActive(true);

            tk2dSprite sprite = content.GetComponent<tk2dSprite>();
            sprite.SetSprite(winSpriteName);

            // Alpha starts at 0 so the half-second fade brings the sprite in.
            sprite.color = new Color(1, 1, 1, 0);

            content.SetActive(true);
            Go.addTween(sprite.Fade(0.5f, 1));

            yield return new WaitForSeconds(0.5f);

            GameObject scoreLayer = Instantiate(pointsPrefab) as GameObject;

            scoreLayer.GetComponentInChildren<TextMeshPro>().text = winAmount.ToString();

            scoreLayer.transform.parent = this.transform;
            // The score spawns 50 units above the tile, and the relative tween moves it down 50
            // over 0.5 s while the win sprite fades out.
            scoreLayer.transform.position = this.transform.position + new Vector3(0, 50);

            Go.addTween(scoreLayer.transform.localPositionTo(0.5f, new Vector3(0, -50), true));

            Go.addTween(sprite.Fade(0.5f, 0));

            yield return new WaitForSeconds(0.5f);
        }

        public IEnumerator showEndTileMultiplier(int bonusMultiplier)
        {
            holeBackground.SetActive(true);

            GameObject multiplierLayer = Instantiate(multiplierPrefab) as GameObject;

            TextMeshPro text = multiplierLayer.GetComponentInChildren<TextMeshPro>();
            // A multiplier of 3 reads as 3X.
            text.text = bonusMultiplier.ToString() + "X";

            text.color = new Color(1, 1, 1, 0);

            multiplierLayer.transform.parent = this.transform;
            multiplierLayer.transform.position = this.transform.position;

            Go.addTween(text.Fade(0.5f, 1));

            yield return new WaitForSeconds(0.5f);
        }

        public IEnumerator showEndBonusNonMultiplier()
        {
            holeBackground.SetActive(true);

            tk2dSprite sprite = content.GetComponent<tk2dSprite>();
            sprite.SetSprite(loseSpriteName);

            sprite.color = new Color(1, 1, 1, 0);

            content.SetActive(true);
            Go.addTween(sprite.Fade(0.5f, 1));

            // Waits a full second, longer than the other reveals.
            yield return new WaitForSeconds(1);
        }
    }
}
