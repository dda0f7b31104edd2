using UnityEngine;

/// <summary>
/// The idle pulse of the Bonanza trail's bottom menu arrow; the menu turns it off while it
/// flips the arrow and on again afterwards.
/// </summary>
public class BonanzaTrailBottomMenuScaleAnimation : MonoBehaviour
{
	public float pulseScale = 0.1f;
	public float pulsesPerSecond = 1f;

	private float startTime;

	private void OnEnable()
	{
		startTime = Time.time;
	}

	private void Update()
	{
		float pulse = 1f + pulseScale * Mathf.Abs(Mathf.Sin((Time.time - startTime) * pulsesPerSecond * (float)System.Math.PI));
		transform.localScale = new Vector3(pulse, pulse, 1f);
	}
}
