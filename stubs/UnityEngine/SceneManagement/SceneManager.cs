// Stand-in for Unity's UnityEngine.SceneManagement: the scripts import the namespace but call none of it (their scene loads go through Application.LoadLevelAdditiveAsync, in the core), so it holds no type; no scene files ship with this program.

namespace UnityEngine.SceneManagement
{
}
