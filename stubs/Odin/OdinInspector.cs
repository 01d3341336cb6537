// Stand-in for Odin Inspector (Sirenix.OdinInspector): imported by the game, nothing of it is used.
// A namespace is seen from another assembly only when it holds a type.
namespace Sirenix.OdinInspector
{
    static class Namespace
    {
    }
}
