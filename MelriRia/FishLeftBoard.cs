/*
 * Shows the first fishLeft of five fish sprites and hides the rest. Values of 5 or more show all
 * five, 0 or less show none, and fishSprites needs at least five entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia
{
	public class FishLeftBoard : MonoBehaviour {

		public List<GameObject> fishSprites;
		
		public void SetFishLeft(int fishLeft)
		{
			for(int i = 0 ; i < 5 ; i++)
			{
				if(i < fishLeft)
				{
					fishSprites[i].SetActive(true);
				}
				else
				{
					fishSprites[i].SetActive(false);
				}
			}
		}
	}
}
