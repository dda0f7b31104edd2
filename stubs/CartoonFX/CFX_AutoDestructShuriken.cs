// Stand-in for the Cartoon FX particle plug-in's CFX_AutoDestructShuriken (renderer not rebuilt):
// destroys its GameObject once the ParticleSystem on it has stopped playing.
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	void Update()
	{
		ParticleSystem particles = GetComponent<ParticleSystem>();
		if (particles == null || !particles.isPlaying)
		{
			Destroy(gameObject);
		}
	}
}
