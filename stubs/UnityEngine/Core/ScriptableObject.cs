// Stand-in for Unity's UnityEngine.ScriptableObject (engine not rebuilt): the base of StateMachineBehaviour.
namespace UnityEngine
{
	public partial class ScriptableObject : Object
	{
	}
}
