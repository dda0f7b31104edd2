// Stand-in for Unity's UnityEngine.Events: the scripts import the namespace and use none of its types; UnityAction is the plain delegate Unity declares.
using System;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
