/*
 * Lays out a row of tick sprites along a spline built from the sibling GoDummyPath. It fills a
 * leading share of them to show how far a level lies between a minimum and a maximum. SetRange
 * must be called before SetLevel; with the default range of 0 to 0 no tick is filled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MelriRia.GUI
{
    [RequireComponent(typeof(GoDummyPath))]
    public class LegendSlotsLobbyLevelMarker : MonoBehaviour
    {
        public int _numOfMarkerTicks;

        public GameObject _markerTickPrefab;
        public GameObject _markerTicksGroup;

        private List<GameObject> _markerTicks;
        private GoSpline _spline;

        private int _minLevel;
        private int _maxLevel;

	    // Use this for initialization
	    void Awake ()
        {
            GoDummyPath dummyPath = GetComponent<GoDummyPath>();
            _spline = new GoSpline(dummyPath.nodes, false);
            _spline.buildPath();

            _markerTicks = new List<GameObject>();
            // Ticks sit at fractions i/n of the path, so the start is included and the end is not:
            // for 4 ticks they sit at 0, 0.25, 0.5 and 0.75.
            float pathStep = 1.0f / _numOfMarkerTicks;

            for (int i = 0; i < _numOfMarkerTicks; i++)
            {
                float posAlongPath = i * pathStep;
                Vector3 position = _spline.getPointOnPath(posAlongPath);
                GameObject markerTick = (GameObject)Instantiate(_markerTickPrefab, position, Quaternion.identity);
                markerTick.transform.parent = _markerTicksGroup.transform;
                Vector3 tickPosition = markerTick.transform.position;
                // Each tick takes the group's z, so all ticks share one depth whatever the path's
                // z is.
                tickPosition.z = _markerTicksGroup.transform.position.z;
                markerTick.transform.position = tickPosition;

                _markerTicks.Add(markerTick);
            }
	    }
	
	    // Use this for initialization
	    void Start ()
        {
	        
	    }
	
	    // Update is called once per frame
	    void Update ()
        {
	    }

        public void SetRange(int minLevel, int maxLevel)
        {
            _minLevel = minLevel;
            _maxLevel = maxLevel;
        }

        public void SetLevel(int level)
        {
            // Covers a marker built with zero ticks.
            if (_markerTicks.Count == 0)
                return;

            float levelProgress = 0;
            // When the level is below the minimum, or the range is empty or inverted, progress
            // stays 0.
            if (level >= _minLevel && _maxLevel > _minLevel)
                levelProgress = (float)(level - _minLevel) / (float)(_maxLevel - _minLevel);

            // Truncates. With range 5..10, level 8 gives 0.6, so 6 of 10 ticks fill. Level 15
            // gives 2.0; the count then exceeds the tick total, so every tick fills.
            int numOfFilledMarkerTicks = (int)(levelProgress * _markerTicks.Count);

            for (int i = 0; i < _markerTicks.Count; i++)
            {
                tk2dSprite markerSprite = _markerTicks[i].GetComponent<tk2dSprite>();
                if (i < numOfFilledMarkerTicks)
                    markerSprite.SetSprite("point_step_filled");
                else
                    markerSprite.SetSprite("point_step_bg");
            }
        }
    }
}
