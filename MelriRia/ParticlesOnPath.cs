/*
 * Spawns a particle system from a prefab at the first path node, parents it under this object with
 * local z set to 0, and moves it along a spline through every node with a GoKit tween. Init has to
 * fill the fields before Unity calls Start, because Start reads them straight away. Emission stops
 * when the motion ends, and the completion callback runs one second after that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ParticlesOnPath : MonoBehaviour
	{
		public GameObject _particlesPrefab;
		private ParticleSystem _particles;

		public List<Vector3> _motionPathNodes;
		public float _motionDuration;
		public GoEaseType _easeType;

		private Action _onComplete;
	
		void Start ()
		{
			// _motionPathNodes needs at least one entry here, because node 0 is both the spawn
			// point and the start of the spline.
			var particlesObject = Instantiate(_particlesPrefab, _motionPathNodes[0], Quaternion.identity) as GameObject;
			_particles = particlesObject.GetComponent<ParticleSystem>();
			_particles.transform.parent = gameObject.transform;
			var pos = _particles.transform.localPosition;
			pos.z = 0;
			_particles.transform.localPosition = pos;
			// The callback is whatever Init stored, and it may be null.
			Shoot(_onComplete);
		}
	
		void Update ()
		{
		
		}

		public void Init(GameObject particlesPrefab, List<Vector3> motionPathNodes, float duration, GoEaseType easeType, Action onComplete)
		{
			this._particlesPrefab = particlesPrefab;
			this._motionPathNodes = motionPathNodes;
			this._motionDuration = duration;
			this._easeType = easeType;
			this._onComplete = onComplete;
		}

		private void Shoot(Action onComplete)
		{
			_particles.Play();
			var path = new GoSpline(_motionPathNodes, false);
			path.buildPath();
			var tweenconfig = new GoTweenConfig();
			tweenconfig.setEaseType(_easeType);
			tweenconfig.addTweenProperty(new PositionPathTweenProperty(path, false));

			var goTween = new GoTween(_particles.transform, _motionDuration, tweenconfig, (tweenObj) => 
            {
				_particles.Stop();
			});

			var timeLine = new GoTweenChain();
			timeLine.append(goTween);
			timeLine.appendDelay(1);
			timeLine.setOnCompleteHandler(tweenObj => 
	                                      {
	                if (onComplete != null)
					{
		                onComplete();
	                }
            	});
			timeLine.play();
		}
	}
}
