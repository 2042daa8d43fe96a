// Namespaces that some files import with `using` but from which no type is used: protobuf-net
// (ProtoBuf), Unity's UnityEngine.Serialization, and names left from the game's earlier libraries.
// Declaring them is enough for the using directives to bind.
namespace ProtoBuf { }
namespace UnityEngine.Serialization { }
namespace TormeVanGame { }
namespace SkeletonAnimationElements.BackGroundInteractive.Path { }
namespace ZendaRa.effect { }
namespace ZendaRa.Utilities.ObjectPool { }
