// Stand-in for the engine's UnityEngine.SceneManagement namespace, which a script imports and
// uses nothing of: the scene list that the player keeps.
namespace UnityEngine.SceneManagement
{
    internal static class SceneList
    {
        internal const int First = 0;
    }
}
