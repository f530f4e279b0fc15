// Stands in for the engine's UnityEngine.SceneManagement: named by a using line in the game's code;
// nothing in it is used (the host opens the one scene itself).
namespace UnityEngine.SceneManagement
{
    internal static class F_Namespace { }
}
