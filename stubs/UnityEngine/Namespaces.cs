// Stand-in for UnityEngine.Networking and UnityEngine.Serialization: src/ imports both namespaces and uses nothing
// from them, so each holds one empty marker type to exist.
namespace UnityEngine.Networking
{
    internal static class NetworkingNamespace { }
}

namespace UnityEngine.Serialization
{
    internal static class SerializationNamespace { }
}
