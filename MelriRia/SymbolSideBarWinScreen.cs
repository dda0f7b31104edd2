/*
 * Runs a win popup on its Screen. On start, it stops the spin sound and plays the win effect.
 * Close lets the spin sound return, then closes the Screen.
 */
using UnityEngine;




namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class SymbolSideBarWinScreen : MonoBehaviour
	{
		public GameObject scoreTextObj;
		public tk2dUIItem button;
		public long winAmount;
		public AudioClip winSoundEffect;

		public ITextComponent scoreText { get; set; }

		private void Awake()
		{
			scoreText = (ITextComponent)scoreTextObj.GetComponent(typeof(ITextComponent));
		}

		private void Start()
		{
			if (winSoundEffect != null)
			{
				SoundManager.sharedManager().stopSpinSound();
				SoundManager.sharedManager().playEffect(winSoundEffect);
			}
		}

		public void Close()
		{
			if (winSoundEffect != null)
			{
				//allow spin sound to fade in again as soon as last rotor stops
				SoundManager.sharedManager().crossInSpinSound();
			}
			// RequireComponent ensures this Screen exists on the same object.
			gameObject.GetComponent<Screen>().Close();
		}
	}

}
