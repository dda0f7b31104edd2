using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Lets the player pick the suspect of the suspect game: one button per suspect, each named
	/// after its suspect. The first pick closes the screen and hands the suspect's name to the
	/// callback given to init.
	/// </summary>
	public class ChooseSuspectScreen : MonoBehaviour
	{
		public tk2dUIItem[] suspectButtons = new tk2dUIItem[0];

		private Action<string> onSuspectChosen;
		private bool chosen;

		public void init(Action<string> onSuspectChosen)
		{
			this.onSuspectChosen = onSuspectChosen;
			foreach (tk2dUIItem button in suspectButtons)
			{
				button.OnClickUIItem += onSuspectPress;
			}
		}

		void onSuspectPress(tk2dUIItem button)
		{
			if (chosen)
			{
				return;
			}
			chosen = true;
			gameObject.SetActive(false);
			if (onSuspectChosen != null)
			{
				onSuspectChosen(button.gameObject.name);
			}
		}
	}
}
