// Stand-in for the Hive SDK's Hive.Common namespace (not rebuilt): GoldenReelsResultData imports the namespace but uses none of its members, so the namespace is declared with nothing in it.
namespace Hive.Common
{
}
