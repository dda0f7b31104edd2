/// <summary>
/// A power bar that fills and empties by a share of its height.
/// </summary>
public interface IPowerBar
{
	void LowerBar(float amount);
	void RaiseBar(float amount);
}
