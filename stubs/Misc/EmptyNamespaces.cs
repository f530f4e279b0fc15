// Stands in for namespaces that the game's code names in using lines but uses nothing from: the
// camera library (Cinemachine), an app framework (QFramework), an async library (Cysharp.Threading.Tasks)
// and the engine's UnityEngine.Experimental.Rendering and UnityEngine.Serialization. A namespace only
// exists in a compiled library through a type, hence one empty internal class in each.
namespace Cinemachine { internal static class F_Namespace { } }
namespace QFramework { internal static class F_Namespace { } }
namespace Cysharp.Threading.Tasks { internal static class F_Namespace { } }
namespace UnityEngine.Experimental.Rendering { internal static class F_Namespace { } }
namespace UnityEngine.Serialization { internal static class F_Namespace { } }
