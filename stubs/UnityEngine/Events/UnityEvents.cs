// Stand-in for Unity's UnityEngine.Events: the scripts import the namespace and use none of its types, so it holds no type.

namespace UnityEngine.Events
{
}
