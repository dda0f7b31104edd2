/*
 * While the left mouse button is held, moves the box horizontally to the pointer's world x,
 * clamped between leftBound and rightBound, with y and z unchanged. getXStepPrediction keeps a
 * rolling window of pointer x samples and returns the latest step only while the motion keeps one
 * direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureBoxController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        mySprite = this.gameObject.GetComponent<tk2dSprite>();
	}

    public GameObject leftBound, rightBound;
    private tk2dSprite mySprite;

    /// <summary>
    /// Static, so all instances share one sample window.
    /// </summary>
    private static List<float> xPositions = new List<float>();

    /// <summary>
    /// Returns 0 until 10 samples exist, then slides the window; if all nine steps share a sign it
    /// returns the last one, so 1, 2, …, 10 followed by 12 returns 2, and a zero step counts as a
    /// minus.
    /// </summary>
    float getXStepPrediction(float mouseReadX) {
        if (xPositions.Count < 10)
        {
            xPositions.Add(mouseReadX);
            return 0;
        }

        xPositions.Add(mouseReadX);
        xPositions.RemoveAt(0);
        List<float> differenceValues = new List<float>();

        bool isPlus = xPositions[1] - xPositions[0] > 0 ? true : false;
        for (int i = 0; i < xPositions.Count - 1; i++) {
            bool curPlus = xPositions[i + 1] - xPositions[i] > 0 ? true : false;
            if (isPlus && curPlus || !isPlus && !curPlus)
            {
                differenceValues.Add(xPositions[i + 1] - xPositions[i]);
            }
            else return 0;
             
        }
        float total = 0;
        foreach (float x in differenceValues) {
            total += (float) x;
        }

        return differenceValues[differenceValues.Count - 1];
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButton(0))
        {
            Vector3 screenPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Inside the bounds the box follows the pointer; left of leftBound it snaps to
            // leftBound; at or past rightBound it snaps to rightBound.
            if (rightBound.transform.position.x > screenPosition.x)
            {
                if (screenPosition.x > leftBound.transform.position.x)
                {
                    // move
                    gameObject.transform.position = new Vector3(screenPosition.x, transform.position.y, transform.position.z);
                    return;
                }

                else
                    gameObject.transform.position = new Vector3(leftBound.transform.position.x, transform.position.y, transform.position.z);

            }
            else
                gameObject.transform.position = new Vector3(screenPosition.x > leftBound.transform.position.x ? rightBound.transform.position.x : leftBound.transform.position.x, transform.position.y, transform.position.z);
        }
	}
}
