
namespace MelriRia
{
	/// <summary>
	/// How symbols are swapped: not at all, all symbols of one kind the same way (uniform), a
	/// set of symbols one by one (non uniform), or a single sticky symbol (singular).
	/// </summary>
	public enum e_swappingMethod
	{
		NONE,
		UNIFORM,
		NON_UNIFORM,
		SINGULAR
	}
}
