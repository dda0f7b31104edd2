// Stand-in for Unity's UnityEngine.SceneManagement: the scripts import the namespace but call none of it (their scene loads go through Application.LoadLevelAdditiveAsync, in the core); no scene files ship with this program.
using System;

namespace UnityEngine.SceneManagement
{
	public static partial class SceneManager { }
}
