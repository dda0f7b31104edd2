/// <summary>
/// A game value type that graph ports can carry; only the ahead-of-time type list (AOTDummy) names it.
/// </summary>
public struct Point {
}
