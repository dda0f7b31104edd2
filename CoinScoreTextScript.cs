using UnityEngine;

/// <summary>
/// The score that pops up over the pot for a collected coin: it shows the value, rises, then
/// removes itself.
/// </summary>
public class CoinScoreTextScript : MonoBehaviour
{
	public float riseDistance = 60f;
	public float duration = 1f;

	public void SetScore(int score)
	{
		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		if(textMesh != null) {
			textMesh.text = score.ToString();
		}
		Vector3 target = transform.position + new Vector3(0f, riseDistance, 0f);
		GoTweenConfig config = new GoTweenConfig();
		config.addTweenProperty(new PositionTweenProperty(target));
		GoTween tween = new GoTween(transform, duration, config, delegate(AbstractGoTween completed) {
			Destroy(gameObject);
		});
		Go.addTween(tween);
	}
}
