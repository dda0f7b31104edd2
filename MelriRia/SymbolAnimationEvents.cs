namespace MelriRia
{
	/// <summary>
	/// Moments at which an animated symbol is asked for an animation.
	/// </summary>
	public enum SymbolAnimationEvents
	{
		ON_LINE_DISPLAY_WIN,
		ON_WINNING_LINE_DRAWING,
		ON_SPECIAL_WIN_DISPLAY,
		ON_BEFORE_SPIN_ENDED_DURING_FREESPINS,
		ON_ANIMATED_SYMBOL_SPLIT_INTO_SMALLER_SYMBOLS,
	}
}
