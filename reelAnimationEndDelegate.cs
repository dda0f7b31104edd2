/// <summary>
/// Raised by the spin animator when one reel has finished its movement; the argument is the
/// reel's index.
/// </summary>
public delegate void reelAnimationEndDelegate(int reelIndex);
