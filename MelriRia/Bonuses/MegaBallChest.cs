/*
 * Holds a chest's score and extra-rounds values, reports any 2D trigger entry to the bonus and
 * replays its particle effect on a win.
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
	public class MegaBallChest : MonoBehaviour
	{
		public MegaBallBonus m_Bonus;
		public int m_ScoreValue;
		public int m_RoundsValue;
		
		private ParticleSystem m_Particles;
		
		// Use this for initialization
		void Awake () 
		{
			m_Particles = GetComponentInChildren<ParticleSystem>();
		}
		
		void Start()
		{
			// Stops and clears the particles so nothing plays until playWin.
			m_Particles.Stop();
			m_Particles.Clear();
			m_Particles.time = 0;
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			// Any collider entering the trigger counts, and each entry calls onChestEnter again.
			m_Bonus.onChestEnter(this);
		}
	
		public void playWin ()
		{
			// Resetting before Play restarts the effect from the beginning, even if it is still
			// playing.
			m_Particles.Stop();
			m_Particles.Clear();
			m_Particles.time = 0;
			m_Particles.Play();
		}
	}
}
