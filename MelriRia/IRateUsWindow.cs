/*
 * Rate-us window initialised with a player and resource tag, exposing a contact-us callback.
 */
namespace MelriRia
{
	public interface IRateUsWindow
	{
		System.Action onContactUs { get; set; }
		void init(IPlayer player, string resourceRequestTag);
	}
}
