using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A friend's marker on the trail: their name and picture, and the node they stand on.
	/// </summary>
	public class PandaTrailFriendMarkerScript : MonoBehaviour
	{
		public GameObject nameTextObject;
		public Renderer pictureRenderer;

		public PandaTrailNode friendNode { get; private set; }

		public void setName(string friendName)
		{
			ITextComponent text = nameTextObject.GetComponent<ITextComponent>();
			if (text != null)
			{
				text.text = friendName;
			}
		}

		public void setPicture(Texture picture)
		{
			if (picture != null && pictureRenderer != null)
			{
				pictureRenderer.material.SetTexture("_MainTex", picture);
			}
		}

		public void setPandaNodeForFriend(PandaTrailNode node)
		{
			friendNode = node;
		}
	}
}
