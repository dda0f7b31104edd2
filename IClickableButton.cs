/// <summary>
/// Something a bonus game lets the player click.
/// </summary>
public interface IClickableButton
{
	void Clicked();
}
