// Stand-in for the SimpleJSON library (namespace SimpleJSON, not rebuilt): the scripts import the namespace but call none of its members (their JSON goes through JSONObject), so the namespace is declared with nothing in it.
namespace SimpleJSON
{
}
