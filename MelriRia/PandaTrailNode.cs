using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One node on a trail chapter: a stage button with its level text and three stars, or a
	/// treasure chest. A node starts locked and takes clicks only once unlocked; a click goes to
	/// onNodeClick, which its chapter sets. Friends' markers stand on the node, side by side.
	/// </summary>
	public class PandaTrailNode : MonoBehaviour
	{
		private const float STAR_ANIMATION_TIME = 0.4f;
		private static readonly Vector3 FRIEND_MARKER_SPACING = new Vector3(-40f, 0f, 0f);

		[SerializeField]
		private int nodeID;
		[SerializeField]
		private ePandaTrailNodeType nodeType = ePandaTrailNodeType.REGULAR;

		public tk2dUIItem nodeButton;
		public tk2dSprite nodeSprite;
		public GameObject lockedGraphics;
		public GameObject unlockedGraphics;
		public GameObject levelTextObject;
		public GameObject[] stars = new GameObject[0];
		public ParticleSystem explosionParticles;
		public Color lastPlayedColor = new Color(1f, 0.85f, 0.4f, 1f);

		public Action<PandaTrailNode> onNodeClick;

		public List<GameObject> friendsOnNode = new List<GameObject>();

		private int chapterID;
		private bool isUnlocked;

		private void Awake()
		{
			if (nodeButton != null)
			{
				nodeButton.OnClick += onClick;
			}
			setStarsState(0);
			setLockedGraphics(true);
		}

		private void onClick()
		{
			if (isUnlocked && onNodeClick != null)
			{
				onNodeClick(this);
			}
		}

		public int getNodeID()
		{
			return nodeID;
		}

		public int getChapterID()
		{
			return chapterID;
		}

		/// <summary>
		/// Set by the chapter the node belongs to.
		/// </summary>
		public void setChapterID(int id)
		{
			chapterID = id;
		}

		public ePandaTrailNodeType getNodeType()
		{
			return nodeType;
		}

		public bool isNodeUnlocked()
		{
			return isUnlocked;
		}

		public void unlockNodeOnTrail()
		{
			isUnlocked = true;
			setLockedGraphics(false);
			if (levelTextObject != null)
			{
				levelTextObject.SetActive(true);
			}
		}

		/// <summary>
		/// An opened chest takes no more clicks.
		/// </summary>
		public void disableNode()
		{
			isUnlocked = false;
			if (nodeButton != null)
			{
				nodeButton.enabled = false;
			}
		}

		/// <summary>
		/// Lights the first numberOfStars stars and hides the others.
		/// </summary>
		public void setStarsState(int numberOfStars)
		{
			for (int i = 0; i < stars.Length; i++)
			{
				stars[i].SetActive(i < numberOfStars);
			}
		}

		public void disableStar(int starIndex)
		{
			if (starIndex < stars.Length)
			{
				stars[starIndex].SetActive(false);
			}
		}

		/// <summary>
		/// Pops the star in from nothing; the routine ends when the star is at full size.
		/// </summary>
		public IEnumerator runstarsAnimation(int starIndex)
		{
			if (starIndex >= stars.Length)
			{
				yield break;
			}

			GameObject star = stars[starIndex];
			star.transform.localScale = Vector3.zero;
			star.SetActive(true);
			Go.addTween(star.transform.scaleTo(STAR_ANIMATION_TIME, Vector3.one));
			yield return new WaitForSeconds(STAR_ANIMATION_TIME);
		}

		/// <summary>
		/// The lock bursts open; the level text comes back with fadeLevelTextIn.
		/// </summary>
		public void runExplosionAnimation()
		{
			setLockedGraphics(false);
			if (explosionParticles != null)
			{
				explosionParticles.Play();
			}
		}

		public void disableText()
		{
			if (levelTextObject != null)
			{
				levelTextObject.SetActive(false);
			}
		}

		public void fadeLevelTextIn()
		{
			if (levelTextObject == null)
			{
				return;
			}
			levelTextObject.SetActive(true);
			TMPro.TextMeshPro text = levelTextObject.GetComponent<TMPro.TextMeshPro>();
			if (text != null)
			{
				text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
				Go.addTween(text.Fade(0.5f, 1f));
			}
		}

		public void changeColorToIndicateLastPlayed()
		{
			if (nodeSprite != null)
			{
				nodeSprite.color = lastPlayedColor;
			}
		}

		/// <summary>
		/// Each further friend stands one step to the left of the one before.
		/// </summary>
		public void setFriendOnNode(GameObject friendMarker)
		{
			friendMarker.transform.position = transform.position + FRIEND_MARKER_SPACING * friendsOnNode.Count;
			friendsOnNode.Add(friendMarker);
		}

		private void setLockedGraphics(bool locked)
		{
			if (lockedGraphics != null)
			{
				lockedGraphics.SetActive(locked);
			}
			if (unlockedGraphics != null)
			{
				unlockedGraphics.SetActive(!locked);
			}
		}
	}
}
