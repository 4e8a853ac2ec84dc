/*
 * Namespaces that scripts import but take nothing from; each needs one type to exist.
 */
namespace Core.Log
{
    internal static class LogNamespace { }
}

namespace Core.AudioManager
{
    internal static class AudioManagerNamespace { }
}

namespace Core.GAMELOGIC
{
    internal static class GameLogicNamespace { }
}

namespace AssemblyCSharp
{
    internal static class AssemblyCSharpNamespace { }
}
