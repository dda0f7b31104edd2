// Stand-in for the TinyJSON library (namespace TinyJSON, not rebuilt): SpinResultsCalcualtor imports the namespace but calls none of its members, so the namespace is declared with nothing in it.
namespace TinyJSON
{
}
