// Stands in for the engine's UnityEngine.Rendering: the SortingGroup component (draw order of a sprite
// group; nothing is drawn here, so it holds nothing the game reads).
namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour { }
}
