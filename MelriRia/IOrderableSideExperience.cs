/*
 * Gives a side experience an int Order value.
 */
namespace MelriRia
{
	public interface IOrderableSideExperience
	{
		int Order { get; }
	}
}
