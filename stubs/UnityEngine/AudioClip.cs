/* Stand-in for UnityEngine.AudioClip: a named sound; nothing is played here. */
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
