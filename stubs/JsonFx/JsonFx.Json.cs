// Stand-in for the JsonFx library (namespace JsonFx.Json, not rebuilt): BlockingSoundForIntervalEntry imports the namespace but calls none of its members, so the namespace is declared with nothing in it.
namespace JsonFx.Json
{
}
