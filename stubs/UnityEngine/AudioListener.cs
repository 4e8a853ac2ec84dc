/* Stand-in for UnityEngine.AudioListener: the global volume. */
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
