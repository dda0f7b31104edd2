using UnityEngine;

public class TransformAnimator : MonoBehaviour
{
	[SerializeField] private AnimationCurve m_AnimCurveX;
	[SerializeField] private AnimationCurve m_AnimCurveY;
	[SerializeField] private AnimationCurve m_RotCurve;
	private Vector3 m_InitialPosition;
	
	private void Start()
	{
		// The starting local position is captured as m_InitialPosition, so the
		// curves act as offsets from that point.
		var currentPosition = this.transform.localPosition;
		this.transform.localPosition = currentPosition;
		this.m_InitialPosition = currentPosition;
	}

	private void Update()
	{
		// Curves are sampled at game time since start, not time since this component started.
		var xValue = this.m_AnimCurveX.Evaluate(Time.time);
		var yValue = this.m_AnimCurveY.Evaluate(Time.time);
		this.transform.localPosition = new Vector3(xValue, yValue, 0.0f) + this.m_InitialPosition;
		var zValue = this.m_RotCurve.Evaluate(Time.time);

		this.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, zValue));
	}
}
