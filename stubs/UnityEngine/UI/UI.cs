// Stand-in for Unity's UnityEngine.UI: the scripts import the namespace but use none of its components, so it holds no type.

namespace UnityEngine.UI
{
}
