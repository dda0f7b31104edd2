/*
 * Holds Zeus's sprite and three lightning sprites. Start hides the lightnings and shows Zeus, and
 * StrikeWithLightnings flashes the lightnings one after another on request.
 */
using UnityEngine;
using System.Collections;

public class Zeus : MonoBehaviour {

    public tk2dSprite lightning1;
    public tk2dSprite lightning2;
    public tk2dSprite lightning3;

    public tk2dSprite zeusSprite;
	// Use this for initialization
	void Start () {
        lightning1.GetComponent<Renderer>().enabled = false;
        lightning2.GetComponent<Renderer>().enabled = false;
        lightning3.GetComponent<Renderer>().enabled = false;
        zeusSprite.GetComponent<Renderer>().enabled = true;
	}

    public void StrikeWithLightnings(float withPeriodBetween) {
        StartCoroutine("strikeWithLightnings", withPeriodBetween);
    }

    /// <summary>
    /// Each lightning is visible for 0.1 s with withPeriodBetween seconds between them; with the
    /// 0.1 the bonus passes, the three flashes span 0.5 s.
    /// </summary>
    IEnumerator strikeWithLightnings(float withPeriodBetween) {
        lightning1.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        lightning1.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(withPeriodBetween);
        lightning2.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        lightning2.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(withPeriodBetween);
        lightning3.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        lightning3.GetComponent<Renderer>().enabled = false;
    }
}
