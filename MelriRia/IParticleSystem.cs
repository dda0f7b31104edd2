/*
 * Minimal particle system that can play, stop and report whether it is playing.
 */
namespace MelriRia
{
	public interface IParticleSystem
	{
		void Play();
		void Stop();
		bool isPlaying();
	}
}
