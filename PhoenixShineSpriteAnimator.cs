/*
 * Scrolls a shine across this renderer's material. startShineAnimation sets shineValue to
 * m_ScrollRange and adds an endless ping-pong tween toward -m_ScrollRange over 4 s. Every
 * assignment to shineValue writes the material's _ScrollX.
 */
using GoKit;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class PhoenixShineSpriteAnimator : MonoBehaviour
{
	public float m_ScrollSpeed = 1f;
	public float m_ScrollRange = 4;
	
	private Material m_Material;
	private readonly string ScrollX = "_ScrollX";
	private readonly string ScrollY = "_ScrollY";
	
	private bool shouldRunShineAnimation;
	
	/// <summary>
	/// The setter uses m_Material, so it may be assigned only after startShineAnimation has fetched
	/// the material.
	/// </summary>
	public float shineValue { get { return _shineValue; } set { _shineValue = value; m_Material.SetFloat(ScrollX, _shineValue); } }
	private float _shineValue;
	
	public void startShineAnimation()
	{
		// Reading .material gives this renderer its own material instance, so other objects
		// sharing the material are not scrolled.
		m_Material = GetComponent<MeshRenderer>().material;
		shineValue = m_ScrollRange;
				
		shouldRunShineAnimation = true;
		var config = new GoTweenConfig();
		config.setIterations(-1, GoLoopType.PingPong);
		// GoKit finds the property by the name "shineValue", so renaming it breaks the tween.
		// false makes -m_ScrollRange an absolute target.
		var prop = new FloatTweenProperty("shineValue", -m_ScrollRange, false);
		config.addTweenProperty( prop );
		var tween = new GoTween(this, 4f, config, tweenRef => {
			});
		
		Go.addTween( tween );
	}
	
	void Update()
	{

	}
}
